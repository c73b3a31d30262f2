using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// Installs, provisions and removes application packages.
    /// </summary>
    public interface IAppInstallerProvider
    {
        Task<bool> InstallAppFromWebAsync(string appInstallerUrl);
        Task<bool> ProvisionAppAsync(string packageName, Version version);
        Task<bool> UninstallApplication(string packageFullName);
        /// <summary>
        /// Full names of the installed copies of the application, other than the package family
        /// given.
        /// </summary>
        List<string> GetOldToolkitAppsExcluding(string currentAppPackageFamilyName);
    }
}
