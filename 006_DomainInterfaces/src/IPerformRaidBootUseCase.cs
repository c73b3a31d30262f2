/*
 * Enables, disables or queries the RAID boot setting, and reverts changes with a status.
 */
namespace Domain.Interfaces
{
    public interface IPerformRaidBootUseCase
    {
        bool Disable();
        bool Enable();
        bool GetStatus(out RaidBootStatus status);
        IOperationStatus RevertChanges();
    }
}
