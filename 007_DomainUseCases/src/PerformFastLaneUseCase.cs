/*
 * Exposes enable, disable and query calls on a fast-lane data provider for one device, turning
 * provider exceptions into results instead of throwing them. Enable and disable go through the
 * base class's RunBlockingOperationAsync and return true only when the provider call did not
 * throw. The query methods return null when the provider throws, so null means the check failed,
 * which is distinct from false. The device number appears only in log messages; the base receives
 * an empty device list.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases;

public class PerformFastLaneUseCase : BlockingOperationUseCase, IPerformFastLaneUseCase
{
    private IFastLaneDataProvider _fastLaneDataProvider;
    private uint _deviceNumber;

    public PerformFastLaneUseCase(IFastLaneDataProvider fastLaneDataProvider, ILogger logger, uint deviceNumber,
        IEventNotifier eventNotifier) : base(eventNotifier, new List<uint>(), logger, FeatureName.FastLane)
    {
        ArgumentNullException.ThrowIfNull(fastLaneDataProvider);
        ArgumentNullException.ThrowIfNull(logger);

        _fastLaneDataProvider = fastLaneDataProvider;
        _deviceNumber = deviceNumber;
    }

    public async Task<bool> EnableFastLaneAsync()
    {
        return await RunBlockingOperationAsync(BlockingEnableOperation);
    }

    public async Task<bool> DisableFastLaneAsync()
    {
        return await RunBlockingOperationAsync(BlockingDisableOperation);
    }

    public bool? IsFastLaneEnabled()
    {
        // Runs synchronously on the caller's thread, unlike enable and disable, which use
        // Task.Run.
        return TryInvokeActionWithReturn(() => _fastLaneDataProvider.IsFastLaneEnabled());
    }

    public bool? IsFastLaneSupported()
    {
        return TryInvokeActionWithReturn(() => _fastLaneDataProvider.IsFastLaneSupported());
    }

    public FastLaneStatus? GetFastLaneStatus()
    {
        return TryInvokeActionWithReturn(() => _fastLaneDataProvider.GetFastLaneStatus());
    }

    private async Task<bool> BlockingEnableOperation() 
    {
        _logger.InfoWithSeparator($"Try to enable FastLane feature on device {_deviceNumber}...");
        var result = await Task.Run(() => TryInvokeAction(() => { _fastLaneDataProvider.Enable(); }));
        _logger.Info($"FastLane Enable operation completed with result: {result} on device {_deviceNumber}");

        return result;
    }
    
    private async Task<bool> BlockingDisableOperation() 
    {
        _logger.InfoWithSeparator($"Try to disable FastLane feature on device {_deviceNumber}...");
        var result = await Task.Run(() => TryInvokeAction(() => { _fastLaneDataProvider.Disable(); }));
        _logger.Info($"FastLane Disable operation completed with result: {result} on device {_deviceNumber}");

        return result;
    }
    
    /// <summary>
    /// The struct constraint makes T? a Nullable&lt;T&gt;, so the catch can return null for bool
    /// and FastLaneStatus alike.
    /// </summary>
    private T? TryInvokeActionWithReturn<T>(Func<T> action) where T : struct
    {
        try
        {
            _logger.Info($"Executing action:{action.Method} of type {typeof(T)} for device: {_deviceNumber}");
            var result = action.Invoke();
            _logger.Info($"Completed action:{action.Method} of type {typeof(T)} for device: {_deviceNumber}");
            return result;
        }
        catch (Exception e)
        {
            _logger.Error(e,$"Exception thrown while invoking action: {action.Method} for device: {_deviceNumber}");
            return null;
        }
    }

    /// <summary>
    /// true means the action returned normally; false means it threw and the exception was logged.
    /// </summary>
    private bool TryInvokeAction(Action action)
    {
        try
        {
            _logger.Info($"Executing action: {action.Method} for device: {_deviceNumber}");
            action.Invoke();
            _logger.Info($"Completed action: {action.Method} for device: {_deviceNumber}");
            return true;
        }
        catch (Exception e)
        {
            _logger.Error(e,$"Exception thrown while invoking action: {action.Method}");
            return false;
        }
    }
}
