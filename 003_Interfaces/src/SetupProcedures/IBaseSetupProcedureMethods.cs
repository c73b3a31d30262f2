/*
 * Asynchronous setup steps shared by procedures: installing a driver from an INF document with
 * progress, installing an msix app, uninstalling by package family name, provisioning for all
 * users, installing a redist, and injecting drivers from paths.
 */
using SetupCore.Interfaces.Inf;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Interfaces.SetupProcedures
{
    public interface IBaseSetupProcedureMethods
    {
         Task<ISetupResult> TryInstallDriver(IInfDocument infDocument, IProgress<int> progress, bool forceOnDevice);

         Task<ISetupResult> InstallApp(string msixPath);

         Task<ISetupResult> UninstallOldApps(string packageFamilyName);

         Task<ISetupResult> ProvisionPackageForAllUsers(string packageName, Version version);

         Task<ISetupResult> TryInstallRedist(string redistPath);

         /// <summary>
         /// Unlike TryInstallDriver, this returns only a bool, with no error codes or reboot flag.
         /// </summary>
         Task<bool> InstallDriver(IInfDocument infDocument, IProgress<int> progress, bool forceOnDevice);

         Task<ISetupResult> TryInjectDrivers(IEnumerable<string> driversPaths, IProgress<int> injectionProgress);
    }
}
