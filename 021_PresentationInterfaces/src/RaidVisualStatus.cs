/*
 * Visual state of a RAID volume: normal, migrating or unknown.
 */
namespace Presentation.Interfaces
{
    public enum RaidVisualStatus
    {
        Normal,
        Migrating,
        Unknown
    }
}
