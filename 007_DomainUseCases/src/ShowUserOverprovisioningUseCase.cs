/*
 * Serves user overprovisioning data to the presentation layer. IsUopSupported gives an answer only
 * for NVMe devices, and it gets that answer from the executor's provider. GetUopEntityAsync runs
 * its lookup inside a blocking operation created for that single device and feature, and builds an
 * entity only when the provider reports support.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases;

/// <summary>
/// Use Case that prepares Show Action for User Overprovisioning Business Logic that populates <see cref="IUserOverprovisioningEntity"/> data for Presentation Layer.
/// </summary>
public class ShowUserOverprovisioningUseCase : IShowUserOverprovisioningUseCase
{
    private ILogger _logger;
    private IDeviceMapper _deviceMapper;
    private IFeatureExecutor _featureExecutor;
    private Func<IUserOverprovisioningProvider, ILogger, uint, IPerformUserOverprovisioningUseCase> _uopUseCaseCreator;
    /// <summary>
    /// Creator parameters in order: supported flag, enabled state, four optional sizes, drive size
    /// and model number, which GetUopEntityAsync fills in that order.
    /// </summary>
    private Func<bool, bool?, ulong?, ulong?, ulong?, ulong?, long, string, IUserOverprovisioningEntity>  _uopEntityCreator;
    private Func<List<uint>, FeatureName, IBlockingOperationUseCase> _blockingOperationUseCaseCreator;

    public ShowUserOverprovisioningUseCase(ILogger logger, IDeviceMapper deviceMapper, IFeatureExecutor featureExecutor, Func<IUserOverprovisioningProvider, ILogger, uint, IPerformUserOverprovisioningUseCase>uopUseCaseCreator, Func<bool, bool?, ulong?, ulong?, ulong?, ulong?, long, string, IUserOverprovisioningEntity> uopEntityCreator, Func<List<uint>, FeatureName, IBlockingOperationUseCase> blockingOpUseCaseCreator)
    {
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(deviceMapper);
        ArgumentNullException.ThrowIfNull(featureExecutor);
        ArgumentNullException.ThrowIfNull(uopUseCaseCreator);
        ArgumentNullException.ThrowIfNull(uopEntityCreator);
        ArgumentNullException.ThrowIfNull(blockingOpUseCaseCreator);

        _logger = logger;
        _deviceMapper = deviceMapper;
        _featureExecutor = featureExecutor;
        _uopUseCaseCreator = uopUseCaseCreator;
        _uopEntityCreator = uopEntityCreator; 
        _blockingOperationUseCaseCreator = blockingOpUseCaseCreator;
    }

    public bool IsUopSupported(uint deviceNumber)
    {
        _logger.InfoWithSeparator($"Checking if UOP is supported for device:{deviceNumber}");
        var isUopSupported = false;
        var device = _deviceMapper.GetStorageDeviceDto(deviceNumber);
        // Non-NVMe devices report false without asking a provider. The mapper lookup above is
        // outside the try, so its exceptions reach the caller.
        if (device.IsNVMe)
        {
            try
            {
                // Provider failures are logged and treated as unsupported.
                isUopSupported = _featureExecutor.GetUopDataProvider(device.DeviceNumber).IsSupported();
            }
            catch(Exception ex)
            {
                _logger.Error(ex, $"Error while checking UOP support for device number {device.DeviceNumber}");
                isUopSupported = false;
            }
        }
        _logger.Info($"Result for Uop support:{isUopSupported}");
        return isUopSupported;
    }

    public async Task<IUserOverprovisioningEntity> GetUopEntityAsync(uint deviceNumber)
    {
        // A one-element device list ties the blocking operation to this device, and the lambda's
        // result becomes this method's result.
        var blockingOpUseCase = _blockingOperationUseCaseCreator.Invoke(new(){ deviceNumber }, FeatureName.UserOverProvisioning);
        return await blockingOpUseCase.RunBlockingOperationAsync(async () =>
        {
            _logger.InfoWithSeparator($"Getting Uop Entity for device:{deviceNumber}");
            IUserOverprovisioningEntity uopEntity = null;
            // Fetched outside the inner try, so a failing mapper lookup is not caught here.
            var deviceDto = _deviceMapper.GetStorageDeviceDto(deviceNumber);
            try
            {
                var uopProvider = _featureExecutor.GetUopDataProvider(deviceDto.DeviceNumber);
                var _  = _uopUseCaseCreator.Invoke(uopProvider, _logger, deviceDto.DeviceNumber);
                // When the provider reports no support, the entity stays null and null is
                // returned.
                if (uopProvider.IsSupported())
                {
                    var sizes = await uopProvider.GetSizesAsync();
                    // Passes true as the supported flag, then the enabled state, the current size,
                    // the sizes Item2, Item3 and Item1 in that order, the physical drive size and
                    // the model number.
                    uopEntity = _uopEntityCreator.Invoke(true, uopProvider.IsEnabled(), uopProvider.GetCurrentSize(), sizes.Item2, sizes.Item3, sizes.Item1, deviceDto.PhysicalDriveSize, deviceDto.ModelNumber);
                }
            }
            catch (Exception ex)
            {
                // Any failure of the provider, the creator or the size read is logged and leaves
                // the result null, so callers must handle null.
                _logger.Error(ex, $"Populating User Overprovisioning information for device failed for device number {deviceDto.DeviceNumber}");
            }
            
            _logger.Info($"Completed Getting Uop device");
            return uopEntity;
        });
    }
}
