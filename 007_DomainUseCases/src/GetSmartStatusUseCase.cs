/*
 * Rates one SMART entry as a SmartStatus. A caller can read the spare threshold from the full
 * entry list with GetAvailableSpareTreshold and pass it to GetSmartStatus for each entry. The
 * device number given to GetSmartStatus is kept in a field, and the temperature branch reads that
 * field when it asks the provider for thresholds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Interfaces;

namespace Domain.UseCases;
public class GetSmartStatusUseCase : IGetSmartStatusUseCase
{
    IDiskTemperatureThresholdProvider _tresholdProvider;
    ILogger _logger;
    private uint _deviceNumber;
    public GetSmartStatusUseCase(IDiskTemperatureThresholdProvider tresholdProvider, ILogger logger)
    {
        ArgumentNullException.ThrowIfNull(tresholdProvider);
        ArgumentNullException.ThrowIfNull(logger);

        _tresholdProvider = tresholdProvider;
        _logger = logger;
    }

    public SmartStatus? GetSmartStatus(uint deviceNumber, ISmartEntity smart, byte? availableSpareThreshold)
    {
        // Stored before any branch, because the temperature thresholds below are looked up with
        // this field rather than with the parameter.
        _deviceNumber = deviceNumber;

        try
        {
            _logger.InfoWithSeparator($"Executing GetSmartStatus for device: {deviceNumber}, availableSpareThreshold: {availableSpareThreshold}");

            // Available spare is Critical when its raw value is at or below the drive's threshold.
            // For example, a spare of 10 with a threshold of 10 is Critical. Without a threshold
            // the rating is Unknown.
            if (smart.Name == SmartName.AvailableSpare)
            {
                if (availableSpareThreshold is null) return SmartStatus.Unknown;
                return byte.Parse(smart.RawData) <= availableSpareThreshold ? SmartStatus.Critical : SmartStatus.Ok;
            }

            if (smart.Name == SmartName.CompositTemperature)
            {
                var warningThreshold = _tresholdProvider.GetWarningTemperatureThreshold(_deviceNumber);
                var criticalThreshold = _tresholdProvider.GetCriticalTemperatureThreshold(_deviceNumber);

                double temperatureValue = Convert.ToDouble(smart.RawData);

                // The raw value is compared with the provider's thresholds as is. With thresholds
                // of 338 and 343, a raw 340 gives Warning and 343 gives Critical.
                if (temperatureValue >= criticalThreshold) return SmartStatus.Critical;
                else if (temperatureValue >= warningThreshold && temperatureValue < criticalThreshold) return SmartStatus.Warning;
                else return SmartStatus.Ok;
            }

            // Any other entry counts as a flag when its raw text parses as a boolean, ignoring
            // case: true means Critical. Non-boolean text yields null, as does a parse failure in
            // the branches above, through the catch.
            if (Boolean.TryParse(smart.RawData, out var outputBoolean))
            {
                return outputBoolean ? SmartStatus.Critical : SmartStatus.Ok;
            }

            return null;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Exception thrown at GetSmartStatus for device: {deviceNumber}, availableSpareThreshold: {availableSpareThreshold}");
            return null;
        }

    }

    public byte? GetAvailableSpareTreshold(List<ISmartEntity> smartEntities)
    {
        // Takes the first matching entry. A missing entry gives null, while a raw value that is
        // not a number from 0 to 255 throws, because nothing here catches it.
        var smart = smartEntities.FirstOrDefault(x=>x.Name == SmartName.AvailableSpareThreshold);
        if (smart is null) return null;

        return byte.Parse(smart.RawData);
    }
}
