/*
 * Decides whether an INF driver package fits this machine by passing the document's device IDs to
 * the hardware checker and testing whether any device comes back. The sync and async paths mirror
 * each other. CanBeInstalled and CanBeInstalledAsync check the document for null, then call a
 * matching-devices helper. That helper logs the INF file name, the full ID list and the matches,
 * then returns the matched sequence as it came from the hardware checker. The only state shared
 * across calls is the injected logger and hardware checker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Hardware;
using SetupCore.Interfaces.Inf;
using SetupCore.Interfaces.Logging;

namespace SetupCore.Inf
{
    public partial class InfChecker : IInfChecker
    {
        private readonly ILogger _logger;
        private readonly IHardwareChecker _hardwareChecker;

        public InfChecker(ILogger logger, IHardwareChecker hardwareChecker)
        {
            _logger = logger;
            _hardwareChecker = hardwareChecker;
        }

        public bool CanBeInstalled(IInfDocument document)
        {
            // The null check comes first because the matching helper reads document members for
            // logging before doing anything else.
            document.ThrowOnNull(nameof(document));

            var matchingCandidates = GetInfMatchingDevices(document);
            // Any device at all is enough. The count and which devices matched only reach the log.
            return matchingCandidates.Any();
        }

        public async Task<bool> CanBeInstalledAsync(IInfDocument document)
        {
            document.ThrowOnNull(nameof(document));

            var matchingCandidates = await GetInfMatchingDevicesAsync(document);

            return matchingCandidates.Any();
        }

        public IEnumerable<IDevice> GetInfMatchingDevices(IInfDocument document)
        {
            _logger.Info($@"Checking if {document.InfFileName} match platform");

            var ids = document.DeviceIds;

            // The leading newline makes the ID list start on its own line, with one ID per line
            // beneath the log prefix.
            _logger.Info(Environment.NewLine + string.Join(Environment.NewLine, ids));

            var matchingDevices = _hardwareChecker.GetMatchedDevices(ids);
            if (!matchingDevices.Any())
            {
                _logger.Info("No matching device found.");
            }
            else
            {
                _logger.Info("Matching device(s):");
                // Each device is written through its string form, one per line.
                _logger.Info(string.Join(Environment.NewLine, matchingDevices.AsEnumerable()));
            }

            // The sequence is returned as the checker produced it, so callers can inspect which
            // devices matched, not just whether any did.
            return matchingDevices;
        }

        private async Task<IEnumerable<IDevice>> GetInfMatchingDevicesAsync(IInfDocument document)
        {
            _logger.Info($@"Checking if {document.InfFileName} match platform");

            var ids = document.DeviceIds;

            _logger.Info(Environment.NewLine + string.Join(Environment.NewLine, ids));

            // The same logging and branching as GetInfMatchingDevices, with the hardware query
            // awaited instead of called synchronously.
            var matchingDevices = (await _hardwareChecker.GetMatchedDevicesAsync(ids));

            if (!matchingDevices.Any())
            {
                _logger.Info("No matching device found.");
            }
            else
            {
                _logger.Info("Matching device(s):");
                _logger.Info(string.Join(Environment.NewLine, matchingDevices.AsEnumerable()));
            }
            return matchingDevices;
        }
    }
}
