namespace Domain.DataInterfaces
{
    /// <summary>
    /// One system performance counter of one disk, such as its read bytes per second.
    /// </summary>
    public interface IDiskPerformanceCounterProvider
    {
        int DiskId { get; }
        float GetValue();
    }
}
