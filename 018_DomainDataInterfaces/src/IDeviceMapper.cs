using System.Collections.Generic;
using Domain.Interfaces;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// The data layer's view of the drives, partitions and RAID volumes found on this machine.
    /// Scan refreshes what the other calls return.
    /// </summary>
    public interface IDeviceMapper
    {
        void Scan();
        IEnumerable<IStorageDeviceDto> GetStorageDevicesDto();
        /// <summary>
        /// The subset of GetStorageDevicesDto whose IsNVMe is true.
        /// </summary>
        IEnumerable<IStorageDeviceDto> GetStorageNvmeDevicesDto();
        IStorageDeviceDto GetStorageDeviceDto(uint deviceNumber);
        /// <summary>
        /// Lists the partitions of every drive, whoever made it; withIntelDrivePresent changes nothing.
        /// </summary>
        IEnumerable<IPartitionDto> GetPartitionsDto(uint deviceNumber, bool withIntelDrivePresent = false);
        IEnumerable<IRaidDto> GetRaidDtos();
    }
}
