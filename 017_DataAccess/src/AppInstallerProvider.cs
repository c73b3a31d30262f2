/*
 * Forwards the data layer's app install, provisioning, uninstall and old-app queries one-to-one to
 * the setup core's IAppInstaller. Tasks and lists come back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using SetupCore.Interfaces.App;

namespace Data.Access
{
    /// <summary>
    /// The application's package installs and removals, done by the setup core's installer.
    /// </summary>
    public class AppInstallerProvider : IAppInstallerProvider
    {
        private readonly IAppInstaller _appInstaller;

        public AppInstallerProvider(IAppInstaller appInstaller)
        {
            // A null installer fails at construction with ArgumentNullException rather than on the
            // first call.
            ArgumentNullException.ThrowIfNull(appInstaller);
            _appInstaller = appInstaller;
        }

        public Task<bool> InstallAppFromWebAsync(string appInstallerUrl) => _appInstaller.InstallAppFromWebAsync(appInstallerUrl);

        public Task<bool> ProvisionAppAsync(string packageName, Version version) => _appInstaller.ProvisionAppAsync(packageName, version);

        /// <summary>
        /// Exposed as UninstallApplication but calls UninstallAppAsync; it still returns the
        /// installer's task.
        /// </summary>
        public Task<bool> UninstallApplication(string packageFullName) => _appInstaller.UninstallAppAsync(packageFullName);

        /// <summary>
        /// The only synchronous member; the list comes straight from the installer.
        /// </summary>
        public List<string> GetOldToolkitAppsExcluding(string currentAppPackageFamilyName) => _appInstaller.GetOldToolkitAppsExcluding(currentAppPackageFamilyName);
    }
}
