/*
 * Collects one tuple for each storage device whose trim use case can be enabled: the device
 * number, a trim entity built from the executor's trim DTO, and the use case itself. A trim use
 * case is created for each device first, and its CanEnable decides whether the DTO is fetched at
 * all.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases;

/// <summary>
/// Use Case that populates the list of <see cref="ITrimEntity"/> UI entities
/// </summary>
public class ShowTrimUseCase : IShowTrimUseCase
{
    private ILogger _logger;
    private IDeviceMapper _deviceMapper;
    private IFeatureExecutor _featureExecutor;
    private Func<uint, IExclusiveRunnableUseCase> _trimUseCaseCreator;
    private Func<uint, ITrimDto, ITrimEntity> _trimEntityCreaotr;

    public ShowTrimUseCase(ILogger logger, IDeviceMapper deviceMapper, IFeatureExecutor featureExecutor, Func<uint, IExclusiveRunnableUseCase> trimUseCaseCreator, Func<uint, ITrimDto, ITrimEntity> trimEntityCreator)
    {
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(deviceMapper);
        ArgumentNullException.ThrowIfNull(featureExecutor);
        ArgumentNullException.ThrowIfNull(trimUseCaseCreator);
        ArgumentNullException.ThrowIfNull(trimEntityCreator);

        _logger = logger;
        _deviceMapper = deviceMapper;
        _featureExecutor = featureExecutor;
        _trimUseCaseCreator = trimUseCaseCreator;
        _trimEntityCreaotr = trimEntityCreator;
    }

    public bool PopulateTrimUseCases(out List<(uint deviceNumber, ITrimEntity trimEntity, IExclusiveRunnableUseCase trimUseCase)> trimUseCases)
    {
        // Assigned before the try, so the out list is never null. After an exception it keeps the
        // tuples added so far while false is returned.
        trimUseCases = new List<(uint, ITrimEntity, IExclusiveRunnableUseCase)>();

        try
        {
            _logger.InfoWithSeparator("Executing PopulateTrimUseCases");

            var storageDevices = _deviceMapper.GetStorageDevicesDto();

            foreach (var device in storageDevices)
            {
                var trimUseCase = _trimUseCaseCreator.Invoke(device.DeviceNumber);

                // For example, with three devices where the second cannot enable, two tuples are
                // produced and no trim DTO is fetched for the second.
                if (!trimUseCase.CanEnable) continue;

                var trimDto = _featureExecutor.GetTrimDto(device.DeviceNumber);
                var trimEntity = _trimEntityCreaotr.Invoke(device.DeviceNumber, trimDto);
                trimUseCases.Add((device.DeviceNumber, trimEntity, trimUseCase));
            }
        }
        catch (Exception ex)
        {
            // Only the exception message is logged, so its stack trace is not recorded.
            _logger.Error("Exception occurred during populating trim use cases " + ex.Message);
            return false;
        }

        _logger.Info("Completed PopulateTrimUseCases");
        return true;
    }
}
