/*
 * Host memory cache control: check that it can run, read its state as an HmcStatusEnum, and enable
 * or disable it, each call returning a StatusBase.
 */
namespace ManagedTDK.Interfaces
{
    /// <summary>
    /// Numbering starts at 1, so default(HmcStatusEnum), which is 0, names no member.
    /// </summary>
    public enum HmcStatusEnum
    {
        Enabled = 1,
        NotSupportedOrCapableDrive = 2,
        DisabledInRegistry = 3,
        DisabledInMetadata = 4,
        InactiveInWinPe = 5,
        FailedToInitialize = 6,
        FailedToEnable = 7,
        RebootPendingAfterEnablingInMetadata = 8,
        RebootPendingAfterDisablingInMetadata = 9

    }

    public interface IHostMemoryCache
    {
        StatusBase CanRun();

        StatusBase GetHmcState(out HmcStatusEnum state);

        StatusBase Enable();
        StatusBase Disable();
    }
}
