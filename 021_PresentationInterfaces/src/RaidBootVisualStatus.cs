/*
 * States of the RAID boot view, including pending, revert and failure states.
 */
namespace Presentation.Interfaces
{
    public enum RaidBootVisualStatus
    {
        Disabled,
        Enabled,
        PendingEnable,
        PendingDisable,
        RevertPending,
        UnableToProceed,
        OperationFailed
    }
}
