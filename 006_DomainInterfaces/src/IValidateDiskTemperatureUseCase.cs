/*
 * Classifies a Celsius temperature into a state and exposes the warning and critical thresholds.
 */
namespace Domain.Interfaces
{
    public interface IValidateDiskTemperatureUseCase
    {
        TemperatureState GetTemperatureState(double temperatureValueCelsius);
        double GetWarningTemperatureThreshold();
        double GetCriticalTemperatureThreshold();
    }
}
