/*
 * Lists secure erase use cases for NVMe devices, pairing each with its device number. For every
 * NVMe device, the injected creator builds a use case from the device DTO and the shared device
 * mapper, and only use cases reporting CanEnable are kept. The out list is allocated before any
 * work. Any exception ends the loop and returns false, keeping the entries added so far.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases
{
    public class ShowSecureEraseContainerUseCase : IShowSecureEraseContainerUseCase
    {
        private ILogger _logger;
        private IDeviceMapper _deviceMapper;
        private  Func<IStorageDeviceDto,IDeviceMapper,IExclusiveRunnableUseCase> _secureEraseUseCaseCreator;


        public ShowSecureEraseContainerUseCase(ILogger logger, IDeviceMapper deviceMapper,
            Func<IStorageDeviceDto, IDeviceMapper,IExclusiveRunnableUseCase> secureEraseUseCaseCreator)
        {
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(deviceMapper, nameof(deviceMapper));
            ArgumentNullException.ThrowIfNull(secureEraseUseCaseCreator, nameof(secureEraseUseCaseCreator));

            _logger = logger;
            _deviceMapper = deviceMapper;
            _secureEraseUseCaseCreator = secureEraseUseCaseCreator;
        }

        public bool PopulateSecureEraseUseCases(out List<(uint deviceNumber, IExclusiveRunnableUseCase seUseCases)> secureEraseUseCases)
        {
            secureEraseUseCases = new List<(uint DeviceNumber, IExclusiveRunnableUseCase SecureErase)>();
            try
            {
                _logger.InfoWithSeparator("Executing PopulateSecureEraseUseCases");

                var storageDevices = _deviceMapper.GetStorageNvmeDevicesDto();

                foreach (var storageDevice in storageDevices)
                {
                    var useCase = _secureEraseUseCaseCreator(storageDevice, _deviceMapper);
                    // Devices whose use case cannot be enabled are dropped without logging. An
                    // empty list with a true result therefore means no eligible device, not a
                    // failure.
                    if (useCase.CanEnable)
                    {
                        secureEraseUseCases.Add((storageDevice.DeviceNumber, useCase));
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception occurred during populating secure erase use cases " + e.Message);
                return false;
            }

            _logger.Info("Completed PopulateSecureEraseUseCases");

            return true;
        }
    }
}
