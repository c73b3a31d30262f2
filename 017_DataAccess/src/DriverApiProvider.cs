/*
 * Finds the storage driver's INF in the Driver folder beside the program, exposes its device IDs
 * and version, and hands it to the setup core's installer. A Lazy locates and parses the INF on
 * the first use of IsDriverAvailable, GetDriverDto or InstallDriverAsync. That result, null
 * included when no INF is found, is kept for the provider's lifetime, so an INF added later is not
 * seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using SetupCore.Interfaces.Driver;
using SetupCore.Interfaces.Inf;

namespace Data.Access
{
    /// <summary>
    /// The storage driver shipped in the Driver folder beside the program, and its installation
    /// through the setup core's driver installer. The folder's INF is read once, on first use.
    /// </summary>
    public class DriverApiProvider : IDriverApiProvider
    {
        /// <summary>
        /// Built once per process from the application's base directory, not from the working
        /// directory.
        /// </summary>
        private static readonly string _driverFolder = Path.Combine(AppContext.BaseDirectory, "Driver");

        private readonly Func<IEnumerable<string>, Version, IDriverDto> _driverDtoCreator;
        private readonly SetupCore.Interfaces.Logging.ILogger _logger;
        private readonly Func<SetupCore.Interfaces.Logging.ILogger, IDriverInstaller> _driverInstallerCreator;
        /// <summary>
        /// Holds null when the folder or its INF is missing, which is why readers use
        /// null-conditional access.
        /// </summary>
        private readonly Lazy<IInfDocument> _infDocument;

        public DriverApiProvider(Func<IEnumerable<string>, Version, IDriverDto> driverDtoCreator, SetupCore.Interfaces.Logging.ILogger logger,
            Func<IInfParser> infParserCreator, Func<SetupCore.Interfaces.Logging.ILogger, IDriverInstaller> driverInstallerCreator)
        {
            ArgumentNullException.ThrowIfNull(driverDtoCreator);
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(infParserCreator);
            ArgumentNullException.ThrowIfNull(driverInstallerCreator);

            _driverDtoCreator = driverDtoCreator;
            _logger = logger;
            _driverInstallerCreator = driverInstallerCreator;
            _infDocument = new Lazy<IInfDocument>(() =>
            {
                // With several INF files, the first one Directory.GetFiles returns is used.
                var infPath = Directory.Exists(_driverFolder) ? Directory.GetFiles(_driverFolder, "*.inf").FirstOrDefault() : null;
                if (infPath is null)
                {
                    _logger.Warn($"No driver INF found in {_driverFolder}");
                    return null;
                }

                _logger.Info($"Reading driver INF {infPath}");
                // A parse exception leaves Value, and Lazy's default mode then rethrows it on
                // every later access.
                return infParserCreator().Parse(infPath);
            });
        }

        /// <summary>
        /// A missing INF and a parsed INF that reports IsLoaded false both count as unavailable.
        /// </summary>
        public bool IsDriverAvailable => _infDocument.Value?.IsLoaded == true;

        /// <summary>
        /// Without a shipped driver: no device IDs and a null version.
        /// </summary>
        public IDriverDto GetDriverDto()
        {
            var infDocument = _infDocument.Value;
            return _driverDtoCreator(infDocument?.DeviceIds ?? Enumerable.Empty<string>(), infDocument?.DriverVersion);
        }

        public async Task<bool> InstallDriverAsync(bool forceOnDevice)
        {
            // The check keeps a null document away from the installer; each call then creates a
            // new installer with this provider's logger.
            if (!IsDriverAvailable)
            {
                _logger.Error("No driver to install");
                return false;
            }

            return await _driverInstallerCreator(_logger).InstallDriverAsync(_infDocument.Value, forceOnDevice);
        }
    }
}
