using Domain.Interfaces;
using Domain.Utils;

namespace Domain.UseCases;
/// <summary>
/// SATA thresholds are in Kelvin and are the same for every device, since the device number is
/// ignored. 343 K is 70 °C and 338 K is 65 °C.
/// </summary>
public class SataDiskTemperatureThresholdProvider : IDiskTemperatureThresholdProvider
{
    private const double DefaultCriticalSataTempThreshold = 343;
    private const double DefaultWarningSataTempThreshold = 338;
    public double GetCriticalTemperatureThreshold(uint deviceNumber) => DefaultCriticalSataTempThreshold;
    public double GetWarningTemperatureThreshold(uint deviceNumber) => DefaultWarningSataTempThreshold;
}

public class ValidateDiskTemperatureUseCase : IValidateDiskTemperatureUseCase
{
    /// <summary>
    /// 288 K is 15 °C.
    /// </summary>
    private const int DefaultColdTemperatureThreshold = 288; //Kelvin
    private double _temperatureWarningThreshold;
    private double _temperatureCriticalThreshold;

    /// <summary>
    /// Thresholds are read once here, so later changes in the provider are not seen by this
    /// instance.
    /// </summary>
    public ValidateDiskTemperatureUseCase(uint deviceNumber, IDiskTemperatureThresholdProvider tresholdProvider)
    {
        ArgumentNullException.ThrowIfNull(tresholdProvider);
        _temperatureWarningThreshold = tresholdProvider.GetWarningTemperatureThreshold(deviceNumber);
        _temperatureCriticalThreshold = tresholdProvider.GetCriticalTemperatureThreshold(deviceNumber);
    }
    public TemperatureState GetTemperatureState(double temperatureValueCelsius)
    {
        var temperatureValueKelvin = temperatureValueCelsius.CelsiusToKelvin();

        // double.MinValue marks an unknown reading. The check is made on the converted value with
        // a tolerance of 0.01.
        if (temperatureValueKelvin.EqualsPrecision(double.MinValue, 0.01))
        {
            return TemperatureState.Unknown;
        }
        
        if (temperatureValueKelvin >= _temperatureCriticalThreshold)
        {
            return TemperatureState.Critical;
        }
        
        if (temperatureValueKelvin >= _temperatureWarningThreshold &&
            temperatureValueKelvin < _temperatureCriticalThreshold)
        {
            return TemperatureState.Warning;
        }
        
        // The order of checks decides the result. With SATA thresholds, 20 °C (293 K) gives
        // Normal, while 10 °C (283 K) falls through to Cold.
        if (temperatureValueKelvin >= DefaultColdTemperatureThreshold && 
            temperatureValueKelvin < _temperatureWarningThreshold)
        {
            return TemperatureState.Normal;
        }

        return TemperatureState.Cold;
    }

    //Convert Kelvins to Celsius
    public double GetWarningTemperatureThreshold()
    {
        // For example, 338 K from the SATA provider gives 65.
        return _temperatureWarningThreshold.KelvinToCelsius();
    }

    //Convert Kelvins to Celsius
    public double GetCriticalTemperatureThreshold()
    {
        return _temperatureCriticalThreshold.KelvinToCelsius();
    }
}
