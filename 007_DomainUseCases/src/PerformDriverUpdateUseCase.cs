/*
 * Runs a driver installation through the base class's RunBlockingOperationAsync and reports the
 * outcome as a DriverUpdateStatus, turning a false result or any exception from InstallDriverAsync
 * into UpdateFail.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases;

public class PerformDriverUpdateUseCase : BlockingOperationUseCase, IPerformDriverUpdateUseCase
{
    private IDriverApiProvider _driverApiProvider;
    private DriverUpdateStatus _driverUpdateStatus;
    private Version _targetDriverVersion;
    private bool _forceOnDevice;

    public event EventHandler<int>? PercentUpdated;
    
    public PerformDriverUpdateUseCase(ILogger logger, IDriverApiProvider driverApiProvider,
        IEventNotifier eventNotifier) : base(eventNotifier, new List<uint>(), logger, FeatureName.DriverUpdate)
    {
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(driverApiProvider);

        _logger = logger;
        _driverApiProvider = driverApiProvider;
        // The target version is read once at construction and is used only in log messages.
        _targetDriverVersion = _driverApiProvider.GetDriverDto().InfDriverVersion;
    }

    public async Task<DriverUpdateStatus> UpdateDriverAsync(bool forceOnDevice)
    {
        // The flag is kept in a field because the delegate handed to RunBlockingOperationAsync
        // takes no arguments; BlockingUpdateDriverAsync reads it when it runs.
        _forceOnDevice = forceOnDevice;
        return await RunBlockingOperationAsync(BlockingUpdateDriverAsync);
    }

    private async Task<DriverUpdateStatus> BlockingUpdateDriverAsync()
    {
        try
        {
            // Every path ends as UpdatePass or UpdateFail, so Updating is never
            // returned.
            _driverUpdateStatus = DriverUpdateStatus.Updating;

            _logger.InfoWithSeparator($"Driver update to version {_targetDriverVersion} has beed started...");

            var isSuccess = await _driverApiProvider.InstallDriverAsync(_forceOnDevice);
            _driverUpdateStatus = isSuccess ? DriverUpdateStatus.UpdatePass : DriverUpdateStatus.UpdateFail;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Error occurred while performing driver update");
            _driverUpdateStatus = DriverUpdateStatus.UpdateFail;
        }

        _logger.Info($"Driver update to version {_targetDriverVersion} finished with status {_driverUpdateStatus}");

        return _driverUpdateStatus;
    }
}
