/*
 * Read-only view of one storage device, from identity and PCIe link through capacity figures in
 * gigabytes to type flags and partitions; DeviceNumber is the uint key that other use cases take
 * for each device.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IStorageDeviceEntity
    {
        uint DeviceNumber { get; }
        string ProductName { get; }
        string SerialNumber { get; }
        string FirmwareVersion { get; }
        int PCIeLinkGen { get; }
        int PCIeLinkWidth { get; }
        double TotalCapacityGb { get; }
        double UnallocatedCapacityGb { get; }
        bool IsNVMe { get; }
        bool IsOsDrive { get; }
        List<IPartitionEntity> Partitions { get; }
        bool IsHdd { get; }
        double UsedSpaceGb { get; }
        string ControllerName { get; }
    }
}
