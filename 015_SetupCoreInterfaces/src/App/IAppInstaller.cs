/*
 * Installs app packages from a local path or from the web, provisions one by name and version,
 * uninstalls one by full name, and lists other apps excluding one family name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SetupCore.Interfaces.App
{
    public interface IAppInstaller
    {
        Task<bool> InstallAppAsync(string msixPath);

        Task<bool> InstallAppFromWebAsync(string msixPath);

        Task<bool> ProvisionAppAsync(string packageName, System.Version version);

        Task<bool> UninstallAppAsync(string packageFullName);

        List<string> GetOldToolkitAppsExcluding(string excludedAppPackageFamiliyName);
    }
}
