/*
 * Checks that the drivers were extracted and their INF parsed, then that the OS and a device allow
 * the install, and only then installs the driver and injects its INF through
 * IBaseSetupProcedureMethods. Each failed check returns its own failure code at once and reports
 * no progress. A SetupException from the platform queries or the two calls becomes a failure with
 * its code, while other exceptions propagate to the caller.
 */
using System;
using System.Threading.Tasks;
using Interfaces.Repositories;
using Interfaces.SetupProcedures;
using SetupCore;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.Platform;

namespace SetupLanbero.SetupProcedures
{
    /// <summary>
    /// Installs the bundle's driver on this machine, which needs a device the INF lists, (the first half of the progress) and then adds
    /// it to the recovery image (the second half). A downgrade is forced onto the device, since an
    /// older driver is not installed over a newer one otherwise.
    /// </summary>
    public class DriverSetupProcedure : ISetupProcedure
    {
        private readonly ILogger _logger;
        private readonly IDriverRepository _driverRepository;
        private readonly IInfRepository _infRepository;
        private readonly IPlatformConfiguration _platformConfiguration;
        private readonly IBaseSetupProcedureMethods _methods;

        public DriverSetupProcedure(ILogger logger, IDriverRepository driverRepository, IInfRepository infRepository,
            IPlatformConfiguration platformConfiguration, IBaseSetupProcedureMethods methods)
        {
            _logger = logger;
            _driverRepository = driverRepository;
            _infRepository = infRepository;
            _platformConfiguration = platformConfiguration;
            _methods = methods;
        }

        public async Task<ISetupResult> RunSetup(IProgress<int> progress)
        {
            // Comparing with true also covers a null Drivers, as when LoadPackages never ran.
            if (_driverRepository.Drivers?.IsExtracted != true)
            {
                return SetupResult.Failure(InternalErrorCode.Setup_DriverNotExtracted);
            }

            var infDocument = _infRepository.NvmeMpDocument;
            if (infDocument == null)
            {
                return SetupResult.Failure(InternalErrorCode.Setup_InfDocumentNotLoaded);
            }

            try
            {
                if (!_platformConfiguration.IsOsSupported)
                {
                    return SetupResult.Failure(InternalErrorCode.Setup_OsNotSupported);
                }

                if (!_platformConfiguration.CompatibleDeviceFound)
                {
                    return SetupResult.Failure(InternalErrorCode.Setup_PlatformNotSupported);
                }

                // Only a downgrade forces the install; any other version change leaves
                // forceOnDevice false.
                var forceOnDevice = _platformConfiguration.VersionChange == VersionChange.Downgrade;
                // Two shares: the install reports into the first, the injection into the second.
                var cumulatedProgress = new SetupCore.CumulatedProgress(2, progress.Report);

                var installResult = await _methods.TryInstallDriver(infDocument, cumulatedProgress.Get(), forceOnDevice);
                // A failed install is returned as it is without injecting, so the INF is never
                // injected after a failed install.
                if (!installResult.IsSuccessful)
                {
                    return installResult;
                }

                // Combining keeps the warnings and reboot needs of both calls.
                var injectionResult = await _methods.TryInjectDrivers(new[] { infDocument.Path }, cumulatedProgress.Get());
                return SetupResult.Combine(new[] { installResult, injectionResult });
            }
            catch (SetupException ex)
            {
                _logger.Error(ex, "Driver setup failed");
                return SetupResult.Failure(ex.InternalErrorCode);
            }
        }
    }
}
