using System;
using System.Linq;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using Windows.Management.Deployment;

namespace Data.Access
{
    /// <summary>
    /// Installs the application's update from its published .appinstaller file, and starts an
    /// installed package.
    /// </summary>
    public class ToolkitUpdateProvider : IToolkitUpdateProvider
    {
        private readonly string _installerLocation;
        private readonly string _installerName;

        /// <param name="installerLocation">The web folder the .appinstaller file is published in, ending with a slash.</param>
        /// <param name="installerName">The .appinstaller file's name.</param>
        public ToolkitUpdateProvider(string installerLocation, string installerName)
        {
            _installerLocation = installerLocation;
            _installerName = installerName;
        }

        /// <summary>
        /// The running application is shut down by the deployment when the update is applied.
        /// </summary>
        public async Task<IToolkitUpdateResult> InstallUpdate()
        {
            var packageManager = new PackageManager();
            var operation = packageManager.AddPackageByAppInstallerFileAsync(
                new Uri(_installerLocation + _installerName),
                AddPackageByAppInstallerOptions.ForceTargetAppShutdown,
                packageManager.GetDefaultPackageVolume());
            var result = await operation;
            return new ToolkitUpdateResult(operation.Status, result.IsRegistered, result.ErrorText, result.ExtendedErrorCode);
        }

        /// <summary>
        /// False when no installed package has this name, publisher and version, or it has no app
        /// entry to start.
        /// </summary>
        public async Task<bool> LaunchApplication(string packageName, string publisher, Version version)
        {
            var package = new PackageManager().FindPackagesForUser(string.Empty, packageName, publisher)
                .FirstOrDefault(p => new Version(p.Id.Version.Major, p.Id.Version.Minor, p.Id.Version.Build, p.Id.Version.Revision) == version);
            if (package is null)
            {
                return false;
            }

            var appEntry = (await package.GetAppListEntriesAsync()).FirstOrDefault();
            if (appEntry is null)
            {
                return false;
            }

            return await appEntry.LaunchAsync();
        }
    }
}
