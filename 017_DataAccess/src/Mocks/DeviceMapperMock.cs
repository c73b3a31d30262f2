/*
 * Stands in for DeviceMapper. It takes the same constructor parameters but keeps only the logger.
 * Each list query returns a new empty list, and the single-drive query throws the same
 * ArgumentException DeviceMapper throws for an unknown number, so callers see a machine without
 * drives.
 */
using System;
using System.Collections.Generic;
using Domain.DataInterfaces;
using Domain.Interfaces;
using ManagedTDK.Interfaces;

namespace Data.Access.Mocks
{
    /// <summary>
    /// A mapper for mock mode (AppConfigKeys.UseMocks): it takes the same arguments as DeviceMapper
    /// but touches no drive and lists none.
    /// </summary>
    public class DeviceMapperMock : IDeviceMapper
    {
        private readonly ILogger _logger;

        public DeviceMapperMock(ILogger logger, IDeviceManager deviceManager, Func<IDevice, IStorageDeviceDto> storageDeviceDtoCreator,
            Func<IDevice, IPartitionDto> partitionDtoCreator, Func<RaidDto> raidDtoCreator)
        {
            // The other arguments are neither stored nor null-checked.
            _logger = logger;
        }

        public void Scan()
        {
            // Only logs; nothing is scanned.
            _logger.Info("Mock scan: no drives");
        }

        public IEnumerable<IStorageDeviceDto> GetStorageDevicesDto() => new List<IStorageDeviceDto>();

        public IEnumerable<IStorageDeviceDto> GetStorageNvmeDevicesDto() => new List<IStorageDeviceDto>();

        /// <summary>
        /// Every number is unknown here, so this always throws.
        /// </summary>
        public IStorageDeviceDto GetStorageDeviceDto(uint deviceNumber) =>
            throw new ArgumentException($"No drive with number {deviceNumber}", nameof(deviceNumber));

        public IEnumerable<IPartitionDto> GetPartitionsDto(uint deviceNumber, bool withIntelDrivePresent = false) => new List<IPartitionDto>();

        public IEnumerable<IRaidDto> GetRaidDtos() => new List<IRaidDto>();
    }
}
