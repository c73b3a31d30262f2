/*
 * Driver update view states, from up to date through updating, failure or blocking.
 */
namespace Presentation.Interfaces
{
    public enum DriverUpdateVisualStatus
    {
        None,
        UpToDate,
        UpdateAvailable,
        ProviderUpdateAvailable,
        Updating,
        UpdatingNotInstalled,
        UpdateFailed,
        BlockedByOtherFeature
    }
}
