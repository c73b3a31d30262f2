/*
 * Exposes a settable flag saying whether a reboot is pending.
 */
namespace SetupCore.Interfaces
{
    public interface IRebootPendingApi
    {
        bool IsRebootPending { get; set; }

    }
}
