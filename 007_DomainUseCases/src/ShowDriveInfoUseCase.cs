/*
 * Builds a storage device entity for every device the mapper reports, pairing each device with its
 * partition list fetched by device number. The entities go into an out list, and the return value
 * reports success. The list is created before any work, so callers always receive a non-null list.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases
{
    public class ShowDriveInfoUseCase : IShowDriveInfoUseCase
    {
        private IDeviceMapper _deviceMapper;
        private Func<IStorageDeviceDto, IList<IPartitionDto>, IStorageDeviceEntity> _storageDeviceEntityCreator;
        private ILogger _logger;

        public ShowDriveInfoUseCase(ILogger logger, IDeviceMapper deviceMapper, Func<IStorageDeviceDto, IList<IPartitionDto>, IStorageDeviceEntity> storageDeviceEntityCreator)
        {
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(deviceMapper, nameof(deviceMapper));
            ArgumentNullException.ThrowIfNull(storageDeviceEntityCreator, nameof(storageDeviceEntityCreator));

            _logger = logger;
            _deviceMapper = deviceMapper;
            _storageDeviceEntityCreator = storageDeviceEntityCreator;
        }

        public bool PopulateStorageDevices(out IList<IStorageDeviceEntity> storageDevices)
        {
            // Assigned first so the out parameter is set even when an exception ends the loop
            // early. In that case the list holds the devices built before the failure, and the
            // method returns false.
            storageDevices = new List<IStorageDeviceEntity>();
            try
            {
                _logger.InfoWithSeparator("Executing PopulateStorageDevices");

                var storageDevicesDto = _deviceMapper.GetStorageDevicesDto();

                foreach (var storageDeviceDto in storageDevicesDto)
                {
                    // ToList materialises the partitions because the creator takes an IList.
                    var partitionsDto = _deviceMapper.GetPartitionsDto(storageDeviceDto.DeviceNumber).ToList();
                    var storageDeviceEntity = _storageDeviceEntityCreator(storageDeviceDto, partitionsDto);

                    storageDevices.Add(storageDeviceEntity);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Exception throw at PopulateStorageDevices");
                return false;
            }

            _logger.Info("Completed PopulateStorageDevices");
            return true;
        }
    }
}
