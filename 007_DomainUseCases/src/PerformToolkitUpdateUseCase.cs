/*
 * Installs a Toolkit update by one of two paths, chosen from the update entity's status. For an
 * ordinary update it first registers the app for restart, then has the update provider install the
 * package. Success is judged by whether the new package got registered. When the entity calls for
 * a reinstall, it instead installs the online package from its App Installer address, tries to
 * provision it, launches it and uninstalls the running package. Exceptions on either path are
 * logged and reported as false.
 */
namespace Domain.UseCases
{
    using System;
    using System.Threading.Tasks;
    using Domain.DataInterfaces;
    using Domain.Interfaces;
    using Windows.ApplicationModel;

    /// <summary>
    /// Represents actions for installing Toolkit updates.
    /// </summary>
    public class PerformToolkitUpdateUseCase : IPerformToolkitUpdateUseCase
    {
        private IToolkitUpdateProvider _toolkitUpdateProvider;
        private ILogger _logger;
        private IAppRestartUseCase _appRestartUseCase;
        private IAppInstallerProvider _appInstaller;

        public PerformToolkitUpdateUseCase(IAppInstallerProvider appInstaller, IToolkitUpdateProvider toolkitUpdateProvider, ILogger logger, IAppRestartUseCase appRestartUseCase)
        {
            ArgumentNullException.ThrowIfNull(toolkitUpdateProvider);
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(appRestartUseCase);
            ArgumentNullException.ThrowIfNull(appInstaller);

            _toolkitUpdateProvider = toolkitUpdateProvider;
            _logger = logger;
            _appRestartUseCase = appRestartUseCase;
            _appInstaller = appInstaller;
        }

        /// <inheritdoc />
        public async Task<bool> InstallToolkitUpdateAsync(IToolkitUpdateEntity toolkitUpdateEntity)
        {
            try
            {
                // This check comes before restart registration, so the reinstall path never
                // registers a restart.
                if (toolkitUpdateEntity.UpdateStatus == ToolkitUpdateStatus.AvailableWithReinstall)
                {
                    return await HandleMismatchVersion(toolkitUpdateEntity);
                }

                // Registration must succeed before anything is installed; if it fails, the method
                // returns false. The out value is discarded.
                if (!_appRestartUseCase.RegisterAppRestart(string.Empty, AppRestartFlags.NONE, out uint _))
                {
                    return false;
                }

                _logger.InfoWithSeparator("Installing Toolkit update...");
                var updateResult = await _toolkitUpdateProvider.InstallUpdate();
                _logger.Info($"Toolkit update completed with following result: Status:{updateResult.OperationStatus}, IsRegistered: {updateResult.IsRegistered}, ErrorText: {updateResult.ErrorText}, Exception: {updateResult.ErrorCode}");

                // The result is IsRegistered rather than OperationStatus, so an update only counts
                // as done once the package is registered.
                return updateResult.IsRegistered;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Exception thrown while installing Toolkit Update");

                return false;
            }
        }

        private async Task<bool> HandleMismatchVersion(IToolkitUpdateEntity toolkitUpdateEntity)
        {
            _logger.Warn("Package on the server does not match package on desktop, will try install new and uninstall current");

            // The web install is the only hard requirement on this path; if it fails, the method
            // ends with false.
            if (!await _appInstaller.InstallAppFromWebAsync(toolkitUpdateEntity.AppInstallerUrl))
            {
                _logger.Error("Web install failed there is nothing else we can do, aborting");

                return false;
            }

            _logger.Info($"App installation pass, trying to provision");
            // A provisioning failure is only logged, and the flow continues to launch and
            // uninstall.
            if (!await _appInstaller.ProvisionAppAsync(toolkitUpdateEntity.OnlinePackage.PackageName, toolkitUpdateEntity.OnlinePackage.Version))
            {
                _logger.Warn($"Provisioning on all accounts failed but we can carry on");
            }

            var onlinePackage = toolkitUpdateEntity.OnlinePackage;
            _logger.Info($"Launching newly installed application asynchronously: {onlinePackage.PackageName}");
            // The launch is neither awaited nor checked, and it happens before the current package
            // is removed.
            _toolkitUpdateProvider.LaunchApplication(onlinePackage.PackageName, onlinePackage.Publisher, onlinePackage.Version);

            _logger.Info("Uninstalling current app");
            // Package.Current is the package of the running app, so this removes the version
            // executing this code. The uninstall result becomes the method's result.
            var uninstallResult = await _appInstaller.UninstallApplication(Package.Current.Id.FullName);
            _logger.Info($"Uninstall result:{uninstallResult}");

            return uninstallResult;
        }
    }
}
