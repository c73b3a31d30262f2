using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Hardware;
using SetupCore.Interfaces.Inf;

namespace SetupCore.Inf
{
    public partial class InfChecker
    {
        /// <summary>
        /// A drive whose model contains this text is a Lanbero drive, ignoring case.
        /// </summary>
        private const string LanberoDriveModel = "LANBERO";

        /// <summary>
        /// True when a device that the INF does not list carries a Lanbero drive.
        /// </summary>
        public async Task<bool> UnsupportedByInfLanberoDriveExists(IInfDocument document)
        {
            var notMatchedDevices = await GetNotMatchedByInfDevices(document);

            var lanberoDevices = notMatchedDevices
                .Where(d => d.ConnectedDrives.Any(m => m.IsNotNull() && m.Contains(LanberoDriveModel, StringComparison.OrdinalIgnoreCase)))
                .ToList();

            if (lanberoDevices.Any())
            {
                _logger.Info("Lanbero drive(s) not supported by the INF:");
                _logger.Info(string.Join(Environment.NewLine, lanberoDevices));
            }

            return lanberoDevices.Any();
        }

        /// <summary>
        /// Devices with connected drives whose hardware and compatible IDs match none of the INF's
        /// device IDs.
        /// </summary>
        public async Task<IEnumerable<IDevice>> GetNotMatchedByInfDevices(IInfDocument document)
        {
            document.ThrowOnNull(nameof(document));

            var devices = await _hardwareChecker.GetDevicesAsync();
            var matchingDevices = await GetInfMatchingDevicesAsync(document);

            return devices
                .Where(d => d.ConnectedDrives?.Any() == true && !matchingDevices.Contains(d))
                .ToList();
        }
    }
}
