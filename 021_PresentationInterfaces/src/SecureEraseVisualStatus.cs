/*
 * States of the secure erase view, including the OS-drive and same-disk blocking cases.
 */
namespace Presentation.Interfaces
{
    public enum SecureEraseVisualStatus
    {
        Ready,
        ProcessStarted,
        ProcessFailed,
        OsDriveNotSupported,
        BlockedDueToSameDiskRunningFeature,
        ResumedExclusiveFeature
    }
}
