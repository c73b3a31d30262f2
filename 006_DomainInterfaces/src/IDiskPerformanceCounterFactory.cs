/*
 * Creates a counter for one disk index and one metric chosen from DiskCounterType.
 */
namespace Domain.Interfaces
{
    public interface IDiskPerformanceCounterFactory
    {
        IDiskPerformanceCounter CreateInstance(uint diskIndex, DiskCounterType counterType);
    }
}
