/*
 * Snapshot of one toolkit device's identity, link, size, type and driver values, copied once in
 * the constructor into get-only properties, so later changes on the device do not show here.
 */
using System.Collections.Generic;
using Domain.DataInterfaces;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// One drive's values, copied from the toolkit device when the drives are scanned.
    /// </summary>
    public class StorageDeviceDto : IStorageDeviceDto
    {
        /// <summary>
        /// The device must not be null, because its members are read straight away.
        /// </summary>
        public StorageDeviceDto(IDevice device)
        {
            // DeviceNumber is the key that the other data-layer calls, such as
            // IDeviceMapper.GetStorageDeviceDto and IFeatureExecutor, take to address this drive.
            DeviceNumber = device.DeviceNumber;
            ModelNumber = device.ModelNumber;
            SerialNumber = device.SerialNumber;
            Firmware = device.Firmware;
            PciLinkGenSpeed = device.PciLinkGenSpeed;
            PciLinkWidth = device.PciLinkWidth;
            PhysicalDriveSize = device.PhysicalDriveSize;
            IsNVMe = device.IsNVMe;
            IsHdd = device.IsHdd;
            IsOsDrive = device.IsOsDrive;
            IsLanberoDriver = device.IsLanberoDriver;
            DriverDescription = device.DriverDescription;
            DriverProvider = device.DriverProvider;
            DriverVersion = device.DriverVersion;
            // A null ID list from the device becomes an empty list, so HardwareIds and
            // CompatibleIds are never null and can be enumerated without a check.
            HardwareIds = device.HardwareIds ?? new List<string>();
            CompatibleIds = device.CompatibleIds ?? new List<string>();
        }

        public uint DeviceNumber { get; }
        public string ModelNumber { get; }
        public string SerialNumber { get; }
        public string Firmware { get; }
        public uint PciLinkGenSpeed { get; }
        public uint PciLinkWidth { get; }
        public long PhysicalDriveSize { get; }
        public bool IsNVMe { get; }
        public bool IsHdd { get; }
        public bool IsOsDrive { get; }
        public bool IsLanberoDriver { get; }
        public string DriverDescription { get; }
        public string DriverProvider { get; }
        public string DriverVersion { get; }
        public IList<string> HardwareIds { get; }
        public IList<string> CompatibleIds { get; }
    }
}
