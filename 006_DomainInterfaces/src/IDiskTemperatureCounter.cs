/*
 * A temperature counter that also reports whether it is enabled.
 */
namespace Domain.Interfaces
{
    public interface IDiskTemperatureCounter : IDiskPerformanceCounter
    {
        bool IsEnabled { get; }
    }
}
