/*
 * FastLane view states: settled on or off, pending changes, failures, reboot prompts after a
 * change, and reasons the feature is unavailable or blocked.
 */
namespace Presentation.Interfaces
{
    public enum FastLaneVisualStatus
    {
        Enabled,
        Disabled,
        ToBeEnabled,
        ToBeDisabled,
        EnableFailed,
        DisableFailed,
        FastLaneRebootAfterEnabling,
        FastLaneRebootAfterDisabling,
        FeatureNotSupported,
        FeatureIsBlocked,
        BIOSLocked,
        NTCBBlocked,
        NTCBBlockedNeedReboot,
        UnknownError
    }
}
