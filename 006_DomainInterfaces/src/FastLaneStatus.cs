/*
 * Fast lane states with explicit values 1 to 13, so each member keeps its number even if members
 * are reordered; zero, the enum default, names no member.
 */
namespace Domain.Interfaces {
    public enum FastLaneStatus
    {
        Enabled = 1,
        NotSupportedOrCapableDrive = 2,
        DisabledInRegistry = 3,
        DisabledInMetadata = 4,
        InactiveInWinPe = 5,
        /// <summary>
        /// FailedToInitialize and the next member share the FailedToEnable key.
        /// </summary>
        [Localization("FailedToEnable")] FailedToInitialize = 6,
        [Localization("FailedToEnable")] FailedToEnable = 7,
        /// <summary>
        /// Both reboot-pending states map to the single RebootRequired key.
        /// </summary>
        [Localization("RebootRequired")] RebootPendingAfterEnablingInMetadata = 8,
        [Localization("RebootRequired")] RebootPendingAfterDisablingInMetadata = 9,
        DisableFailed = 10,
        BIOSLocked = 11,
        NTCBBlocked = 12,
        NTCBBlockedNeedReboot = 13
    }
}
