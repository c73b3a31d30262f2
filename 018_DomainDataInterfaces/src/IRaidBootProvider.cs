using Domain.Interfaces;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// Booting from a RAID volume. CanRun tells whether the other calls apply on this machine.
    /// </summary>
    public interface IRaidBootProvider
    {
        IOperationStatus CanRun();
        IOperationStatus Enable();
        IOperationStatus Disable();
        IOperationStatus GetStatus(out RaidBootStatus status);
        IOperationStatus Revert();
    }
}
