namespace Domain.DataInterfaces
{
    /// <summary>
    /// Reads one drive's temperature.
    /// </summary>
    public interface IDiskTemperatureProvider
    {
        bool IsEnabled { get; }
        double GetDiskTemperatureCelsius();
    }
}
