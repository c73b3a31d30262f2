/*
 * Creates one fast-lane use case per NVMe storage device, keyed by device number. For each device
 * it asks the feature executor for a data provider, then passes that provider, the logger and the
 * device number to the injected creator. The out dictionary exists before any work, and the return
 * value tells whether every device was processed.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases
{
    public class ShowFastLaneContainerUseCase : IShowFastLaneContainerUseCase
    {
        private ILogger _logger;
        private IDeviceMapper _deviceMapper;
        private IFeatureExecutor _featureExecutor;
        private Func<IFastLaneDataProvider, ILogger, uint, IPerformFastLaneUseCase> _fastLaneUseCaseCreator;

        public ShowFastLaneContainerUseCase(ILogger logger, IDeviceMapper deviceMapper,
            IFeatureExecutor featureExecutor,
            Func<IFastLaneDataProvider, ILogger, uint, IPerformFastLaneUseCase> fastLaneUseCaseCreator)
        {
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(deviceMapper, nameof(deviceMapper));
            ArgumentNullException.ThrowIfNull(featureExecutor, nameof(featureExecutor));
            ArgumentNullException.ThrowIfNull(fastLaneUseCaseCreator, nameof(fastLaneUseCaseCreator));

            _logger = logger;
            _deviceMapper = deviceMapper;
            _fastLaneUseCaseCreator = fastLaneUseCaseCreator;
            _featureExecutor = featureExecutor;
        }

        public bool PopulateFastLaneDevices(out Dictionary<uint, IPerformFastLaneUseCase> fastLaneUseCases)
        {
            fastLaneUseCases = new Dictionary<uint, IPerformFastLaneUseCase>();
            try
            {
                _logger.InfoWithSeparator("Executing PopulateFastLaneDevices");

                // Only devices returned by the NVMe-specific mapper query are considered here.
                var storageDevices = _deviceMapper.GetStorageNvmeDevicesDto();
                foreach (var storageDevice in storageDevices)
                {
                    var dataProvider = _featureExecutor.GetFastLaneDataProvider(storageDevice.DeviceNumber);
                    var useCase = _fastLaneUseCaseCreator(dataProvider, _logger, storageDevice.DeviceNumber);

                    // Add throws on a repeated device number. Like any exception from the executor
                    // or the creator, this stops the loop, leaves the entries built so far in the
                    // dictionary and makes the method return false.
                    fastLaneUseCases.Add(storageDevice.DeviceNumber, useCase);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Populating fastLane information for device failed");
                return false;
            }

            _logger.Info("Completed PopulateFastLaneDevices");
            return true;
        }
    }
}
