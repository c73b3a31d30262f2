/*
 * Runs each setup step (driver install, recovery-image driver injection, app install,
 * provisioning, uninstalling old apps, redistributables) through SetupCore's installers and turns
 * its outcome into an ISetupResult. The driver step turns any exception into a failure, and
 * injection turns any exception into a warning. The app, provisioning and redistributable steps go
 * through SucceedsOrWarns, which turns a false return or a non-SetupException into a warning but
 * lets a SetupException reach the caller. The injected services are the only state, and the calls
 * need no set order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Interfaces.SetupProcedures;
using SetupCore;
using SetupCore.Interfaces;
using SetupCore.Interfaces.App;
using SetupCore.Interfaces.Driver;
using SetupCore.Interfaces.DriverInjection;
using SetupCore.Interfaces.Inf;
using SetupCore.Interfaces.Logging;

namespace SetupLanbero.SetupProcedures
{
    /// <summary>
    /// The setup steps over SetupCore's installers, each turned into a result. A SetupException
    /// becomes a result carrying its code; whether the code is fatal or a warning is the error
    /// codes handler's to say. Any other failure of a step gives the step's own code.
    /// </summary>
    public class BaseSetupProcedureMethods : IBaseSetupProcedureMethods
    {
        private readonly ILogger _logger;
        private readonly IDriverInstaller _driverInstaller;
        /// <summary>
        /// Invoked on every TryInjectDrivers call, so the injector is asked for at injection time,
        /// not at construction.
        /// </summary>
        private readonly Func<IDriverInjector> _driverInjectorCreator;
        private readonly IAppInstaller _appInstaller;
        private readonly IRedistInstaller _redistInstaller;

        public BaseSetupProcedureMethods(ILogger logger, IDriverInstaller driverInstaller, Func<IDriverInjector> driverInjectorCreator,
            IAppInstaller appInstaller, IRedistInstaller redistInstaller)
        {
            _logger = logger;
            _driverInstaller = driverInstaller;
            _driverInjectorCreator = driverInjectorCreator;
            _appInstaller = appInstaller;
            _redistInstaller = redistInstaller;
        }

        public async Task<ISetupResult> TryInstallDriver(IInfDocument infDocument, IProgress<int> progress, bool forceOnDevice)
        {
            try
            {
                // The reboot flag comes straight from the driver installer, and progress is
                // reported only after that call returns.
                var needReboot = await InstallDriver(infDocument, progress, forceOnDevice);
                return SetupResult.Success(needReboot);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Driver installation failed");
                // A SetupException keeps its own code, while any other exception falls back to
                // DriverInstaller_DriverInstallFailed. Both become a failure result, not a
                // warning.
                return SetupResult.Failure((ex as SetupException)?.InternalErrorCode ?? InternalErrorCode.DriverInstaller_DriverInstallFailed);
            }
        }

        /// <summary>
        /// Unlike TryInstallDriver, this lets every exception through, so a caller that uses it
        /// directly must handle them.
        /// </summary>
        public async Task<bool> InstallDriver(IInfDocument infDocument, IProgress<int> progress, bool forceOnDevice)
        {
            _logger.Info($"Installing driver {infDocument.InfFileName}, force on device: {forceOnDevice}");
            var needReboot = await _driverInstaller.InstallDriverAsync(infDocument, forceOnDevice);
            // The installer call takes no progress argument, so progress jumps straight to 100,
            // and nothing is reported if the install throws.
            progress.Report(100);
            return needReboot;
        }

        public async Task<ISetupResult> TryInjectDrivers(IEnumerable<string> driversPaths, IProgress<int> injectionProgress)
        {
            try
            {
                // Any exception here, SetupException included, only yields a warning, so a failed
                // injection never produces a failure result.
                await _driverInjectorCreator().InjectDriverToRecoveryPartitionsAsync(driversPaths, injectionProgress);
                return SetupResult.Success();
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Injecting the drivers into the recovery image failed");
                return SetupResult.Warning(InternalErrorCode.SetupProcedure_DriverInjectionFailed);
            }
        }

        public async Task<ISetupResult> InstallApp(string msixPath)
        {
            _logger.Info($"Installing {msixPath}");
            // Logged before the attempt; SucceedsOrWarns logs again only if the install throws.
            return await SucceedsOrWarns(() => _appInstaller.InstallAppAsync(msixPath), InternalErrorCode.Ui_InstallationFailed, $"Installing {msixPath}");
        }

        public async Task<ISetupResult> UninstallOldApps(string packageFamilyName)
        {
            var results = new List<ISetupResult>();
            // Every package the app installer lists as old, apart from the given family, is
            // uninstalled in turn. A false return becomes a warning and the loop carries on with
            // the rest.
            foreach (var packageFullName in _appInstaller.GetOldToolkitAppsExcluding(packageFamilyName))
            {
                _logger.Info($"Uninstalling {packageFullName}");
                results.Add(await _appInstaller.UninstallAppAsync(packageFullName)
                    ? SetupResult.Success()
                    : SetupResult.Warning(InternalErrorCode.Ui_UninstallationFailed));
            }

            // The per-package results are merged by SetupResult.Combine into the single result the
            // caller gets.
            return SetupResult.Combine(results);
        }

        public async Task<ISetupResult> ProvisionPackageForAllUsers(string packageName, Version version)
        {
            return await SucceedsOrWarns(() => _appInstaller.ProvisionAppAsync(packageName, version), InternalErrorCode.Ui_InstallationFailed,
                $"Provisioning {packageName} {version}");
        }

        public async Task<ISetupResult> TryInstallRedist(string redistPath)
        {
            return await SucceedsOrWarns(() => _redistInstaller.InstallRedistAsync(redistPath), InternalErrorCode.AppInstaller_RedistributablesUnknownError,
                $"Installing the redistributables {redistPath}");
        }

        /// <summary>
        /// The warning's result when the step returns false or fails with anything but a SetupException.
        /// </summary>
        private async Task<ISetupResult> SucceedsOrWarns(Func<Task<bool>> step, InternalErrorCode warning, string description)
        {
            // Because of the when filter, a SetupException is not caught. It propagates out of
            // InstallApp, ProvisionPackageForAllUsers or TryInstallRedist instead of becoming a
            // warning.
            try
            {
                return await step() ? SetupResult.Success() : SetupResult.Warning(warning);
            }
            catch (Exception ex) when (ex is not SetupException)
            {
                _logger.Warn(ex, $"{description} failed");
                return SetupResult.Warning(warning);
            }
        }
    }
}
