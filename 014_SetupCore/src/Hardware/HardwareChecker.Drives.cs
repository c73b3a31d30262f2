using System;
using System.Collections.Generic;
using System.Linq;
using SetupCore.Cim;
using SetupCore.Interfaces.Hardware;

namespace SetupCore.Hardware
{
    public partial class HardwareChecker
    {
        /// <summary>
        /// Gives each device the models of the Win32_DiskDrive entries whose PNPDeviceID is the
        /// device's DeviceID (compared ignoring case). Devices that are no disk drive get an empty
        /// list.
        /// </summary>
        private void MapConnectedDrives(IEnumerable<IDevice> devices)
        {
            _logger.Info("Enumerating Win32_DiskDrive:");
            var diskDrives = _cimHelper.EnumerateDiskDrives()?.ToList() ?? new List<Microsoft.Management.Infrastructure.CimInstance>();
            _logger.Info($"Found {diskDrives.Count} disk drives");

            foreach (var device in devices)
            {
                device.ConnectedDrives = diskDrives
                    .Where(d => string.Equals(
                        d.CimInstanceProperties.GetPropertyValueAs<string>("PNPDeviceID"),
                        device.DeviceId,
                        StringComparison.OrdinalIgnoreCase))
                    .Select(d => d.CimInstanceProperties.GetPropertyValueAs<string>("Model"))
                    .ToList();
            }
        }
    }
}
