/*
 * Firmware update states valued 1 to 7; UpdatePass and UpdateSuccess both carry the UpdatePass
 * key, and UpdateFail carries the shared Failed key.
 */
namespace Domain.Interfaces
{
    public enum FirmwareUpdateStatus
    {
        [Localization("Unknown")] Unknown = 1,
        [Localization("UpToDate")] UpToDate = 2,
        [Localization("Updating")] Updating = 3,
        [Localization("Failed")] UpdateFail = 4,
        [Localization("UpdatePass")] UpdatePass = 5,
        [Localization("OutOfDate")] OutOfDate = 6,
        [Localization("UpdatePass")] UpdateSuccess = 7
    }
}
