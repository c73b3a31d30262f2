using System.Collections.Generic;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// One physical drive as the data layer reports it. Sizes are in bytes.
    /// </summary>
    public interface IStorageDeviceDto
    {
        uint DeviceNumber { get; }
        string ModelNumber { get; }
        string SerialNumber { get; }
        string Firmware { get; }
        uint PciLinkGenSpeed { get; }
        uint PciLinkWidth { get; }
        long PhysicalDriveSize { get; }
        bool IsNVMe { get; }
        bool IsHdd { get; }
        bool IsOsDrive { get; }
        bool IsLanberoDriver { get; }
        /// <summary>
        /// The description of the controller driver, shown as the controller name.
        /// </summary>
        string DriverDescription { get; }
        string DriverProvider { get; }
        /// <summary>
        /// Null or empty when the driver version is unknown.
        /// </summary>
        string DriverVersion { get; }
        IList<string> HardwareIds { get; }
        IList<string> CompatibleIds { get; }
    }
}
