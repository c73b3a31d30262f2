using System.Collections.Generic;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Hardware;

namespace SetupCore.Hardware
{
    public class Device : IDevice
    {
        public IEnumerable<string> CompatibleIds { get; set; }
        /// <summary>
        /// Models of the disk drives that this device stands for; empty for devices that are not
        /// disk drives.
        /// </summary>
        public IEnumerable<string> ConnectedDrives { get; set; }
        public string DeviceId { get; set; }
        public IEnumerable<string> HardwareIds { get; set; }
        public string Name { get; set; }
        public IDriver Driver { get; set; }
        /// <summary>
        /// False when no signed-driver record was mapped for the device; ToString then prints "not
        /// found".
        /// </summary>
        public bool HasDriver => this.Driver.IsNotNull();

        public override string ToString()
        {
            var driverString = HasDriver ? Driver.ToString() : "not found";

            return $"{Name}: {DeviceId} Driver: {driverString}";
        }
    }
}
