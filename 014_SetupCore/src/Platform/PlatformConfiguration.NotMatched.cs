/*
 * Finds the devices that have at least one connected drive but are not among the devices the
 * hardware checker matches to the INF's device IDs. It reads all devices first, then the matched
 * set, and subtracts the second from the first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Hardware;
using SetupCore.Interfaces.Inf;

namespace SetupCore.Platform
{
    public partial class PlatformConfiguration
    {
        /// <summary>
        /// Devices with connected drives that the INF's device IDs do not match.
        /// </summary>
        public async Task<IEnumerable<IDevice>> GetNotMatchedByInfDevices(IInfDocument document)
        {
            // A null document throws here, before any hardware is queried.
            document.ThrowOnNull(nameof(document));

            var devices = await _hardwareChecker.GetDevicesAsync();
            var matchedDevices = await _hardwareChecker.GetMatchedDevicesAsync(document.DeviceIds);

            // `ConnectedDrives?.Any() == true` drops devices whose drive list is null as well as
            // empty. ToList runs the filter now rather than lazily.
            return devices
                .Where(d => d.ConnectedDrives?.Any() == true && !matchedDevices.Contains(d))
                .ToList();
        }
    }
}
