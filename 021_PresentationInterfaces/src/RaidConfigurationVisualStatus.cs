/*
 * Status values for the RAID configuration view: ok, invalid characters or duplicate.
 */
namespace Presentation.Interfaces
{
    public enum RaidConfigurationVisualStatus
    {
        Ok,
        InvalidCharacters,
        Duplicate
    }
}
