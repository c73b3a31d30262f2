/*
 * Describes a hardware device by its IDs, name and connected drives, with a settable driver.
 * HasDriver is read-only.
 */
using System.Collections.Generic;

namespace SetupCore.Interfaces.Hardware
{
    public interface IDevice
    {
        IEnumerable<string> CompatibleIds { get; set; }

        IEnumerable<string> ConnectedDrives { get; set; }

        string DeviceId { get; set; }

        IEnumerable<string> HardwareIds { get; set; }

        string Name { get; set; }

        IDriver Driver { get; set; }

        bool HasDriver { get; }

    }
}
