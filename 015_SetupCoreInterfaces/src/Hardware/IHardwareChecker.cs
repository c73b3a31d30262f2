/*
 * Lists devices, or filters them against device IDs. Only the unfiltered listing has no
 * synchronous form.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SetupCore.Interfaces.Hardware
{
    public interface IHardwareChecker
    {
        Task<IEnumerable<IDevice>> GetDevicesAsync();

        Task<IEnumerable<IDevice>> GetMatchedDevicesAsync(IEnumerable<string> deviceIds);

        IEnumerable<IDevice> GetMatchedDevices(IEnumerable<string> deviceIds);
    }
}
