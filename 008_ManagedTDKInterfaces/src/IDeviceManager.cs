/*
 * Device discovery contract: two scan methods, and GetDevices, which returns the devices as a
 * list.
 */
using System.Collections.Generic;
namespace ManagedTDK.Interfaces
{
    public interface IDeviceManager
    {
        void LegacyScan();
        void Scan();
        List<IDevice> GetDevices();
    }
}
