/*
 * Stages of RAID creation: creating, created or failed.
 */
namespace Presentation.Interfaces
{
    public enum VisualRaidMigrationStatus
    {
        Creating,
        Created,
        Failed
    }
}
