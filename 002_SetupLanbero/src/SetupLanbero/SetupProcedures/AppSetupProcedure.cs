/*
 * Gathers the app package's install steps as deferred calls, runs them one after another and folds
 * their results with SetupResult.Combine. A failed step does not stop the later ones; it only
 * makes the combined result unsuccessful.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Interfaces.Repositories;
using Interfaces.SetupProcedures;
using SetupCore.Interfaces.Logging;

namespace SetupLanbero.SetupProcedures
{
    /// <summary>
    /// Installs the tool: redistributables, removal of older tool apps, dependencies, the app, and
    /// its provisioning for all users, each step one share of the progress.
    /// </summary>
    public class AppSetupProcedure : ISetupProcedure
    {
        private readonly ILogger _logger;
        private readonly IAppRepository _appRepository;
        private readonly IBaseSetupProcedureMethods _methods;

        public AppSetupProcedure(ILogger logger, IAppRepository appRepository, IBaseSetupProcedureMethods methods)
        {
            _logger = logger;
            _appRepository = appRepository;
            _methods = methods;
        }

        public async Task<ISetupResult> RunSetup(IProgress<int> progress)
        {
            var package = _appRepository.AppPackage;
            var results = new List<ISetupResult>();
            var steps = new List<Func<Task<ISetupResult>>>();

            // Without a redistributable this step is left out, so the other steps take larger
            // shares of the progress.
            if (package.RedistPath != null)
            {
                steps.Add(() => _methods.TryInstallRedist(package.RedistPath));
            }

            steps.Add(() => _methods.UninstallOldApps(package.PackageFamilyName));
            // Each iteration's lambda captures its own dependency, so every dependency is
            // installed once, in list order.
            foreach (var dependency in package.DependenciesPathsList)
            {
                steps.Add(() => _methods.InstallApp(dependency));
            }

            steps.Add(() => _methods.InstallApp(package.Path));
            // Version.Parse runs only when this last step executes, so a malformed AppVersion
            // throws out of RunSetup after the earlier steps have already run.
            steps.Add(() => _methods.ProvisionPackageForAllUsers(package.PackageName, Version.Parse(package.AppVersion)));

            for (var i = 0; i < steps.Count; i++)
            {
                results.Add(await steps[i]());
                // Integer share of the steps done: with 3 steps the reports are 33, 66 and 100.
                progress.Report((i + 1) * 100 / steps.Count);
            }

            _logger.Info($"App setup of {package.PackageName} {package.AppVersion} finished");
            return SetupResult.Combine(results);
        }
    }
}
