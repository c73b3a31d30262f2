/*
 * Keys for the user settings that the settings use case saves, loads, removes and checks.
 */
namespace Domain.Interfaces
{
    public enum AppSettingsKeys
    {
        TemperatureUnit,
        ThemeMode,
        LastDriverUpdateTimeStamp,
        LastFirmwareUpdateTimeStamp,
        IsToolkitUpdatePostponed
    }
}
