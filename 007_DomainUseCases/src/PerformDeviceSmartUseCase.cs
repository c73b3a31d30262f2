using Domain.DataInterfaces;
using Domain.Interfaces;
using System;
using System.Collections.Generic;

namespace Domain.UseCases;

/// <summary>
/// Use case that executes SMART command for specific device and returns SMART <see cref="ISmartEntity"/> list.
/// </summary>
public class PerformDeviceSmartUseCase : IPerformDeviceSmartUseCase
{
    private ILogger _logger;
    private IFeatureExecutor _featureExecutor;

    /// <summary>
    /// Initialize an object that executes SMART command for specific device and returns SMART <see cref="ISmartEntity"/> list.
    /// </summary>
    /// <param name="featureExecutor">SMART command executor, usually executes the command on device</param>
    public PerformDeviceSmartUseCase(ILogger logger, IFeatureExecutor featureExecutor)
    {
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(featureExecutor);
        _logger = logger;
        _featureExecutor = featureExecutor;
    }

    /// <summary>
    /// Never throws. A failed query and a device with no attributes both give an empty list, so
    /// callers cannot tell them apart.
    /// </summary>
    public List<ISmartEntity> GetDeviceSmartList(uint deviceNumber)
    {
        // Starts as an empty list, so it is still returned when the executor throws.
        var smartInfo = new List<ISmartEntity>();
        try
        {
            _logger.InfoWithSeparator($"Executing GetDeviceSmartList for device: {deviceNumber}");
            smartInfo = _featureExecutor.ExecuteSmart(deviceNumber);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Cannot get smart event list form device with number {deviceNumber}");
        }

        // This is also logged after a failure, following the error entry.
        _logger.Info($"Completed GetDeviceSmartList for device: {deviceNumber}");
        return smartInfo;
    }
}
