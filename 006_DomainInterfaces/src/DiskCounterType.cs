/*
 * Selects which disk metric a counter built by the performance counter factory reports.
 */
namespace Domain.Interfaces
{
    public enum DiskCounterType
    {
        ReadSpeed,
        WriteSpeed,
        Temperature
    }
}
