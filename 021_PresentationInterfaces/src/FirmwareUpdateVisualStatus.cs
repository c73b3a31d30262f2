/*
 * Firmware update view states, from initial through update and reboot to failure or blocking.
 */
namespace Presentation.Interfaces
{
    public enum FirmwareUpdateVisualStatus
    {
        Initial,
        UpdateRequired,
        InProgress,
        UpdateSuccess,
        UpdateReadyToReboot,
        UpdateFailed,
        FeatureIsBlocked
    }
}
