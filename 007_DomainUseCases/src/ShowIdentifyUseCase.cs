/*
 * Gathers Identify results for one device. It resolves the device through the device mapper, then
 * runs Identify for the namespace and for the disk or controller, concatenating the items in that
 * order. Errors are handled at two levels: a failure while resolving the device returns null,
 * while a failure during an Identify command is logged and keeps whatever items were already
 * collected.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases
{
    public class ShowIdentifyUseCase : IShowIdentifyUseCase
    {
        private ILogger _logger;
        private IDeviceMapper _deviceMapper;
        private IFeatureExecutor _featureExecutor;

        public ShowIdentifyUseCase(ILogger logger, IDeviceMapper deviceMapper,
            IFeatureExecutor featureExecutor)
        {
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(deviceMapper, nameof(deviceMapper));
            ArgumentNullException.ThrowIfNull(featureExecutor, nameof(featureExecutor));

            _logger = logger;
            _deviceMapper = deviceMapper;
            _featureExecutor = featureExecutor;
        }

        public List<IIdentifyItemEntity> PopulateIdentifyDevice(uint deviceNumber)
        {
            try
            {
                _logger.Info($"Executing PopulateIdentifyDevice for device: {deviceNumber}");

                // The device number passed on comes from the mapper's DTO, not from the argument;
                // an exception here leads to the null return in the catch below.
                var storageDevice = _deviceMapper.GetStorageDeviceDto(deviceNumber);
                // Order matters: namespace items come first in the returned list.
                var identifyTypes = new List<IdentifyType>()
                {
                    IdentifyType.Namespace,
                    IdentifyType.DiskOrController,
                };

                _logger.Info($"Completed PopulateIdentifyDevice for device: {deviceNumber}");

                return GetIdentifyItems(storageDevice.DeviceNumber, identifyTypes);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Populating identify list for device failed");
                return null;
            }
        }

        private List<IIdentifyItemEntity> GetIdentifyItems(uint deviceNumber, List<IdentifyType> expectedTypes)
        {
            var identifyItems = new List<IIdentifyItemEntity>();
            try
            {
                // If the first type throws, the second is never run, so the result can be partial
                // or empty but is never null.
                foreach (var type in expectedTypes)
                {
                    identifyItems.AddRange(_featureExecutor.ExectuteIdentify(type, deviceNumber));
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Device identify send exception");
            }

            return identifyItems;
        }
    }
}
