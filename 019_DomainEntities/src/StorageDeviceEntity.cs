/*
 * Builds the view-facing record of one drive from the data layer's report and its already built
 * partition entities. Identity and driver fields are copied, the PCIe link values are cast from
 * uint to int, and the capacity figures are computed once in the constructor, so later changes to
 * the partition list do not update them.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.DataInterfaces;
using Domain.Interfaces;
using Domain.Utils;

namespace Domain.Entities
{
    /// <summary>
    /// A drive as the views show it. Capacity is the drive size in gigabytes; used space is the
    /// sum of its partitions' used sizes, and unallocated is whatever no partition covers.
    /// </summary>
    public class StorageDeviceEntity : IStorageDeviceEntity
    {
        public StorageDeviceEntity(IStorageDeviceDto storageDeviceDto, List<IPartitionEntity> partitions)
        {
            DeviceNumber = storageDeviceDto.DeviceNumber;
            ProductName = storageDeviceDto.ModelNumber;
            SerialNumber = storageDeviceDto.SerialNumber;
            FirmwareVersion = storageDeviceDto.Firmware;
            // The cast is unchecked: values up to int.MaxValue are kept, larger uint values would
            // wrap to negative.
            PCIeLinkGen = (int)storageDeviceDto.PciLinkGenSpeed;
            PCIeLinkWidth = (int)storageDeviceDto.PciLinkWidth;
            IsNVMe = storageDeviceDto.IsNVMe;
            IsOsDrive = storageDeviceDto.IsOsDrive;
            IsHdd = storageDeviceDto.IsHdd;
            ControllerName = storageDeviceDto.DriverDescription;
            Partitions = partitions;
            // PhysicalDriveSize is a long and is cast to ulong before BytesToGb; at 1024^3 bytes
            // per gigabyte, 512110190592 bytes give about 476.94.
            TotalCapacityGb = ((ulong)storageDeviceDto.PhysicalDriveSize).BytesToGb();
            UsedSpaceGb = partitions.Sum(p => p.UsedSizeGb);
            // Both sums come from the partition entities, e.g. a 476.94 GB drive with partitions
            // of 100 and 300 GB has 76.94 GB unallocated; with no partitions both sums are 0, so
            // used space is 0 and unallocated equals the full capacity.
            UnallocatedCapacityGb = TotalCapacityGb - partitions.Sum(p => p.TotalSizeGb);
        }

        public uint DeviceNumber { get; }
        public string ProductName { get; }
        public string SerialNumber { get; }
        public string FirmwareVersion { get; }
        public int PCIeLinkGen { get; }
        public int PCIeLinkWidth { get; }
        public double TotalCapacityGb { get; }
        public double UnallocatedCapacityGb { get; }
        public bool IsNVMe { get; }
        public bool IsOsDrive { get; }
        public List<IPartitionEntity> Partitions { get; }
        public bool IsHdd { get; }
        public double UsedSpaceGb { get; }
        public string ControllerName { get; }
    }
}
