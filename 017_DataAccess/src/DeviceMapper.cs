/*
 * Turns the toolkit's device list into the data layer's DTOs for drives, partitions and RAID
 * volumes. Every query calls the device manager's GetDevices again and sorts the entries by two
 * flags. SubDeviceSub marks a partition, whose DeviceNumber is its drive's. IntelRAIDArray marks a
 * RAID volume. An entry with neither flag is a drive. The constructor's factory delegates build
 * the DTOs, so this class only picks devices and, for RAID volumes, fills in the DTO's properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.DataInterfaces;
using Domain.Interfaces;
using ManagedTDK;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// Maps the toolkit's devices into the data layer's drives, partitions and RAID volumes. The
    /// toolkit lists each drive followed by its partitions (sub-devices with the drive's number),
    /// then the RAID volumes. The drives are scanned once when the mapper is built and again on
    /// each Scan.
    /// </summary>
    public partial class DeviceMapper : IDeviceMapper
    {
        private readonly ILogger _logger;
        private readonly IDeviceManager _deviceManager;
        /// <summary>
        /// Builds a drive's DTO from its toolkit device; GetStorageDevicesDto and
        /// GetStorageDeviceDto both use it.
        /// </summary>
        private readonly Func<IDevice, IStorageDeviceDto> _storageDeviceDtoCreator;
        private readonly Func<IDevice, IPartitionDto> _partitionDtoCreator;
        /// <summary>
        /// Takes no device: GetRaidDtos sets every RAID property on the object it returns.
        /// </summary>
        private readonly Func<RaidDto> _raidDtoCreator;

        public DeviceMapper(ILogger logger, IDeviceManager deviceManager, Func<IDevice, IStorageDeviceDto> storageDeviceDtoCreator,
            Func<IDevice, IPartitionDto> partitionDtoCreator, Func<RaidDto> raidDtoCreator)
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(deviceManager);
            ArgumentNullException.ThrowIfNull(storageDeviceDtoCreator);
            ArgumentNullException.ThrowIfNull(partitionDtoCreator);
            ArgumentNullException.ThrowIfNull(raidDtoCreator);

            _logger = logger;
            _deviceManager = deviceManager;
            _storageDeviceDtoCreator = storageDeviceDtoCreator;
            _partitionDtoCreator = partitionDtoCreator;
            _raidDtoCreator = raidDtoCreator;

            // The scan runs before the constructor returns, so the device manager already holds a
            // list at the first query; if the scan throws, no mapper is built.
            Scan();
        }

        public void Scan()
        {
            _logger.Info("Scanning drives");
            _deviceManager.Scan();
            // Each count enumerates the device list once more through its own filter; the counts
            // only go to the log.
            _logger.Info($"Found {GetTdkDrives().Count()} drives and {GetTdkRaidVolumes().Count()} RAID volumes");
        }

        public IEnumerable<IStorageDeviceDto> GetStorageDevicesDto()
        {
            // ToList builds every DTO now, so the caller gets a fixed snapshot instead of a query
            // that reads the device list again.
            return GetTdkDrives().Select(_storageDeviceDtoCreator).ToList();
        }

        public IEnumerable<IStorageDeviceDto> GetStorageNvmeDevicesDto()
        {
            // Builds DTOs for all drives first and keeps those whose DTO reports NVMe, since the
            // flag is read from the DTO and not from the toolkit device.
            return GetStorageDevicesDto().Where(d => d.IsNVMe).ToList();
        }

        /// <summary>
        /// Throws ArgumentException when no drive has this number.
        /// </summary>
        public IStorageDeviceDto GetStorageDeviceDto(uint deviceNumber)
        {
            // GetTdkDevice searches drives only, so a number held only by a RAID volume throws
            // here too.
            return _storageDeviceDtoCreator(GetTdkDevice(deviceNumber));
        }

        /// <summary>
        /// The drive's partitions, whoever made the drive.
        /// </summary>
        public IEnumerable<IPartitionDto> GetPartitionsDto(uint deviceNumber, bool withIntelDrivePresent = false)
        {
            // An unknown drive number gives an empty list, not an exception, unlike
            // GetStorageDeviceDto.
            return _deviceManager.GetDevices()
                .Where(d => d.SubDeviceSub && d.DeviceNumber == deviceNumber)
                .Select(_partitionDtoCreator)
                .ToList();
        }

        public IEnumerable<IRaidDto> GetRaidDtos()
        {
            // One device list serves both the volume loop and the partition sums, so every volume
            // is matched against the same snapshot.
            var devices = _deviceManager.GetDevices();
            var raidDtos = new List<IRaidDto>();
            foreach (var volume in devices.Where(d => d.IntelRAIDArray))
            {
                var raidDto = _raidDtoCreator();
                // A volume without a Members list counts as having no members: Members becomes
                // empty and Health is 0 instead of a division by zero. Health uses integer
                // division, so 2 of 3 connected members give 66.
                var members = volume.Members ?? new List<IDevice>();
                raidDto.Name = volume.ModelNumber;
                raidDto.Members = members.Select(m => m.DeviceNumber).ToList();
                raidDto.Size = (ulong)volume.PhysicalDriveSize;
                // Used size is the total PartitionSize of the sub-devices numbered like the
                // volume. For example, partitions of 100 and 200 bytes give 300, and no partitions
                // give 0.
                raidDto.UsedSize = (ulong)devices.Where(d => d.SubDeviceSub && d.DeviceNumber == volume.DeviceNumber).Sum(d => d.PartitionSize);
                // The share of the volume's member drives that are connected, in percent.
                raidDto.Health = members.Count == 0 ? 0 : members.Count(m => m.isConnected()) * 100 / members.Count;
                // Only the toolkit's concrete Device exposes the RAID id, level, stripe size and
                // migration flag. Any other IDevice gets Unknown type and status, and its RaidId
                // and StripeSize stay as the factory left them.
                if (volume is Device tdkVolume)
                {
                    raidDto.RaidId = tdkVolume.RaidVolumeId;
                    // Any level other than 0 or 1 is reported as Unknown.
                    raidDto.Type = tdkVolume.RaidLevel switch
                    {
                        0 => RaidType.Raid0,
                        1 => RaidType.Raid1,
                        _ => RaidType.Unknown
                    };
                    // A direct numeric cast: the toolkit value becomes the RaidStripSize member
                    // with the same number.
                    raidDto.StripeSize = (RaidStripSize)tdkVolume.RaidStripSize;
                    // Only two states are possible here, so a volume that is not migrating is
                    // Normal whatever its members' health.
                    raidDto.Status = tdkVolume.RaidMigrating ? RaidStatus.MigrationInProgress : RaidStatus.Normal;
                }
                else
                {
                    raidDto.Type = RaidType.Unknown;
                    raidDto.Status = RaidStatus.Unknown;
                }

                raidDtos.Add(raidDto);
            }

            return raidDtos;
        }

        /// <summary>
        /// The drives themselves: neither their partitions nor the RAID volumes.
        /// </summary>
        internal IEnumerable<IDevice> GetTdkDrives()
        {
            // The query is lazy, so each enumeration reads GetDevices again.
            return _deviceManager.GetDevices().Where(d => !d.SubDeviceSub && !d.IntelRAIDArray);
        }

        internal IEnumerable<IDevice> GetTdkRaidVolumes()
        {
            return _deviceManager.GetDevices().Where(d => d.IntelRAIDArray);
        }

        internal IDevice GetTdkDevice(uint deviceNumber)
        {
            // The first listed drive with the number wins.
            return GetTdkDrives().FirstOrDefault(d => d.DeviceNumber == deviceNumber)
                ?? throw new ArgumentException($"No drive with number {deviceNumber}", nameof(deviceNumber));
        }

        /// <summary>
        /// The partition with this drive letter, e.g. "C".
        /// </summary>
        internal IDevice GetTdkPartition(string partitionLetter)
        {
            // The letter is compared ignoring case, so "c" finds "C". Only sub-devices are
            // searched.
            return _deviceManager.GetDevices().FirstOrDefault(d => d.SubDeviceSub && string.Equals(d.PartitionLetter, partitionLetter, StringComparison.OrdinalIgnoreCase))
                ?? throw new ArgumentException($"No partition with letter {partitionLetter}", nameof(partitionLetter));
        }
    }
}
