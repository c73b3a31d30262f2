using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases;

/// <summary>
/// Use case that has responsibility to set TRIM scheduler frequency on OS.
/// </summary>
public class TrimSchedulerUseCase : ITrimSchedulerUseCase
{
    private ILogger _logger;
    private IFeatureExecutor _featureExecutor;
    private IDeviceMapper _deviceMapper;

    /// <summary>
    /// Initializes an object that has responsibility to set TRIM scheduler frequency on OS.
    /// </summary>
    public TrimSchedulerUseCase(ILogger logger, IFeatureExecutor featureExecutor, IDeviceMapper deviceMapper)
    {
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(featureExecutor);
        ArgumentNullException.ThrowIfNull(deviceMapper);
        _logger = logger;
        _featureExecutor = featureExecutor;
        _deviceMapper = deviceMapper;
    }

    /// <summary>
    /// Executes <see cref="IFeatureExecutor.SetTrimScheduler"/> for specific device and all of its partitions.
    /// </summary>
    /// <param name="deviceNumber">Media device number.</param>
    /// <param name="frequency"> Selected frequency schedule. See <see cref="ScheduleFrequency"/></param>
    public void SetTrimScheduler(uint deviceNumber, ScheduleFrequency frequency )
    {
        _logger.InfoWithSeparator($"Executing SetTrimScheduler for device: {deviceNumber}, schedule frequency: {frequency}");
        // This lookup is outside the per-partition try, so an exception here reaches the caller
        // before any schedule is set.
        var partitions = _deviceMapper.GetPartitionsDto(deviceNumber, withIntelDrivePresent: true);

        // Each partition is handled on its own. A false result or an exception is logged and the
        // loop moves on, so some partitions may keep their old schedule while the caller sees no
        // failure.
        foreach (var partition in partitions)
        {
            try
            {
                var success = _featureExecutor.SetTrimScheduler(partition.PartitionLetter, frequency);
                if (!success)
                    _logger.Error($"Can't set TRIM scheduler for {partition.PartitionLetter} on device {deviceNumber}");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Exception thrown during set TRIM scheduler for partition {partition.PartitionLetter} on device {deviceNumber}");
            }            
        }

        _logger.Info($"Completed SetTrimScheduler for device: {deviceNumber}, schedule frequency: {frequency}");
    }
}
