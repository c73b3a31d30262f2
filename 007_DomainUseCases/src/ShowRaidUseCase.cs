/*
 * Builds RAID entities from the RAID descriptions returned by the device mapper. It loads all
 * storage device entities through the drive-info use case, then hands each RAID and its member
 * devices, selected by device number, to the RAID factory. The result is never null: with no RAIDs
 * it is empty, and after an exception it holds the RAIDs built so far.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases
{
    public class ShowRaidUseCase : IShowRaidUseCase
    {
        private IRaidEntityFactory _raidVolumeFactory;
        private IDeviceMapper _deviceMapper;
        private IShowDriveInfoUseCase _showDriveUseCase;
        private ILogger _logger;

        public ShowRaidUseCase(IShowDriveInfoUseCase driveUseCase, IRaidEntityFactory raidVolumeFactory,
            IDeviceMapper deviceMapper, ILogger logger)
        {
            ArgumentNullException.ThrowIfNull(driveUseCase, nameof(driveUseCase));
            ArgumentNullException.ThrowIfNull(raidVolumeFactory, nameof(raidVolumeFactory));
            ArgumentNullException.ThrowIfNull(deviceMapper, nameof(deviceMapper));
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));

            _deviceMapper = deviceMapper;
            _raidVolumeFactory = raidVolumeFactory;
            _showDriveUseCase = driveUseCase;
            _logger = logger;
        }

        public List<IRaidEntity> GetRaids()
        {
            var raidVolumes = new List<IRaidEntity>();
            try
            {
                _logger.InfoWithSeparator("Getting RAID list");

                var raidDtos = _deviceMapper.GetRaidDtos();
                // Returns before the drive-info population, so device entities are built only when
                // at least one RAID exists.
                if (!raidDtos.Any())
                {
                    _logger.Info("There is no RAIDs in the system");
                    return raidVolumes;
                }

                _showDriveUseCase.PopulateStorageDevices(out IList<IStorageDeviceEntity> storageDevices);

                foreach (var raidDto in raidDtos)
                {
                    // Members is a deferred query over the shared device list, evaluated whenever
                    // the factory or its product enumerates it. A member number with no matching
                    // device simply contributes nothing. Example: Members {0, 3} with devices 0, 1
                    // and 2 yields only device 0.
                    var members = storageDevices.Where(d => raidDto.Members.Contains(d.DeviceNumber));

                    var raidVolume = _raidVolumeFactory.Create(raidDto, members);
                    raidVolumes.Add(raidVolume);
                }

                _logger.Info($"Got {raidVolumes.Count} RAIDs ");
            }
            catch (Exception e)
            {
                _logger.Error(e, "Exception thrown while getting RAIDs");
            }

            return raidVolumes;
        }
    }
}
