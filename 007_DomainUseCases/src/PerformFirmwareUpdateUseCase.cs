/*
 * Runs a firmware update on one disk while polling its state and progress, raising PercentUpdated
 * on each poll and RunCompleted once at the end. UpdateDiskAsync stores the poll interval and
 * hands UpdateDiskAsyncBlocking to the base class's RunBlockingOperationAsync. That method starts
 * the provider's update without awaiting it, runs HandleUpdateAsync alongside, and waits for both.
 * _diskUpdateState is shared by the poller and SetCompleteStatus, so RunCompleted carries the last
 * state the poller read.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases;

public class PerformFirmwareUpdateUseCase : BlockingOperationUseCase, IPerformFirmwareUpdateUseCase
{
    private IFirmwareUpdateProvider _firmwareUpdateProvider;

    private uint _diskIndex;
    private int _diskUpdateFirmwareProcess;
    private int _interval;
    private FirmwareUpdateStatus _diskUpdateState;

    public event EventHandler<FirmwareUpdateStatus>? RunCompleted;
    public event EventHandler<int>? PercentUpdated;

    public PerformFirmwareUpdateUseCase
    (
        IFeatureExecutor featureExecutor,
        uint diskNumber,
        ILogger logger,
        IEventNotifier eventNotifier
    ) : base(eventNotifier, new List<uint>(), logger, FeatureName.FirmwareUpdate)
    {
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(featureExecutor);
        ArgumentNullException.ThrowIfNull(diskNumber);

        _firmwareUpdateProvider = featureExecutor.GetFirmwareUpdateProvider(diskNumber);
        _logger = logger;
        _diskIndex = diskNumber;
    }

    public async Task<bool> UpdateDiskAsync(int interval)
    {
        // Kept in a field because the delegate passed on takes no arguments; it is the millisecond
        // delay given to Task.Delay between polls.
        _interval = interval;
        return await RunBlockingOperationAsync(UpdateDiskAsyncBlocking);
    }

    public FirmwareUpdateStatus GetDiskState()
    {
        return _firmwareUpdateProvider.GetUpdateStatus();
    }

    public int GetDiskProgress()
    {
        return _firmwareUpdateProvider.GetUpdateProgress();
    }

    public string GetDiskTargetFirmware()
    {
        return _firmwareUpdateProvider.GetTargetFirmware();
    }

    public string GetDiskCurrentFirmware()
    {
        return _firmwareUpdateProvider.GetCurrentFirmware();
    }

    /// <summary>
    /// Throw an event when is faild or succeeded
    /// </summary>
    /// <param name="firmwareStatus"></param>
    private void OnUpdateCompleted(FirmwareUpdateStatus firmwareStatus)
    {
        RunCompleted?.Invoke(this, firmwareStatus);
    }

    /// <summary>
    /// Throw an event when progress is updated
    /// </summary>
    private void OnPercentUpdated()
    {
        PercentUpdated?.Invoke(this, _diskUpdateFirmwareProcess);
    }

    private void SetCompleteStatus()
    {
        OnUpdateCompleted(_diskUpdateState);
        if (_diskUpdateState == FirmwareUpdateStatus.UpdatePass)
        {
            _logger.Info($"Update Firmware for Disk {_diskIndex} Passed");
        }
        else
        {
            _logger.Error($"Update Firmware for Disk {_diskIndex} Failed");
        }
    }

    /// <summary>
    /// This function handle the update in background for each device
    /// </summary>
    /// <param name="interval">Wait time between operations</param>
    /// <returns></returns>
    private async Task HandleUpdateAsync(int interval)
    {
        // If the read taken right after starting did not show Updating, wait one interval and read
        // once more; if it still isn't Updating, the loop never runs and no progress event fires.
        if (_diskUpdateState != FirmwareUpdateStatus.Updating)
        {
            await Task.Delay(interval);
            _diskUpdateState = GetDiskState();
        }

        // Progress is also published on the poll that sees the state leave Updating. With polls
        // reading Updating, Updating, UpdatePass, PercentUpdated fires three times and the loop
        // exits after one more delay.
        while (_diskUpdateState == FirmwareUpdateStatus.Updating)
        {
            _diskUpdateState = GetDiskState();
            _diskUpdateFirmwareProcess = GetDiskProgress();
            OnPercentUpdated();
            await Task.Delay(interval);
        }
    }

    private async Task<bool> UpdateDiskAsyncBlocking()
    {
        var result = false;
        try
        {
            _logger.InfoWithSeparator(
                $"Executing Firmware update with version {_firmwareUpdateProvider.GetTargetFirmware()} on drive {_diskIndex} has been started...");
            Task updateTask = _firmwareUpdateProvider.ExecuteUpdateAsync();
            _diskUpdateState = GetDiskState();
            Task handlerUpdateTask = HandleUpdateAsync(_interval);
            // An exception from either task is caught below. result is true whenever both finish
            // without throwing, whatever final state the disk reports.
            await Task.WhenAll(updateTask, handlerUpdateTask);
            _logger.Info(
                $"Completed Firmware update with version {_firmwareUpdateProvider.GetTargetFirmware()} on drive {_diskIndex} has been started...");
            result = true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error while reading disk update state, Disk id: {_diskIndex}, {ex}");
        }
        finally
        {
            // Runs on both success and exception, so each run raises RunCompleted once. Any state
            // other than UpdatePass is logged as a failure.
            SetCompleteStatus();
        }

        return result;
    }
}
