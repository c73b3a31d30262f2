/*
 * Runs SetupModel.RunSetup over the bundle embedded in the setup's assembly, with a recording
 * object in place of every installer that would call Windows. Each test checks the result, its
 * errors, the order of installer calls and the progress values. CreateModel wires repositories,
 * platform detection and BaseSetupProcedureMethods, then maps FullInstallation to the driver and
 * app procedures and ExtractDrivers to extraction. Failures are injected by setting an exception
 * on the Installers object before the run, and Program.GetWindowsError turns each result into the
 * exit code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Interfaces;
using Interfaces.Config;
using Interfaces.SetupProcedures;
using SetupCore;
using SetupCore.Driver;
using SetupCore.Hardware;
using SetupCore.Inf;
using SetupCore.Interfaces;
using SetupCore.Interfaces.App;
using SetupCore.Interfaces.Driver;
using SetupCore.Interfaces.DriverInjection;
using SetupCore.Interfaces.Inf;
using SetupCore.Interfaces.SystemApi;
using SetupCore.Platform;
using SetupCore.SystemApi;
using SetupLanbero;
using SetupLanbero.Config;
using SetupLanbero.EmbeddedResource;
using SetupLanbero.Repositories;
using SetupLanbero.SetupProcedures;
using Xunit;

namespace Tests.Setup
{
    public class SetupRunTests
    {
        /// <summary>
        /// The installers that call Windows (newdev, DISM, the package manager, the redistributables
        /// installer), recording their calls.
        /// </summary>
        private sealed class Installers : IDriverInstaller, IDriverInjector, IAppInstaller, IRedistInstaller
        {
            /// <summary>
            /// A non-null failure makes the matching call return a faulted task, after the call has
            /// been recorded.
            /// </summary>
            public Exception DriverFailure;
            public Exception InjectionFailure;
            public Exception AppFailure;
            public Exception RedistFailure;
            /// <summary>
            /// Each call appends one line in the order the setup makes it, and tests compare the
            /// whole list.
            /// </summary>
            public readonly List<string> Calls = new();

            public Task<bool> InstallDriverAsync(IInfDocument infDocument, bool forceOnDevice)
            {
                Calls.Add($"driver {infDocument.InfFileName} force={forceOnDevice}");
                return DriverFailure == null ? Task.FromResult(true) : Task.FromException<bool>(DriverFailure);
            }

            public Task InjectDriverToRecoveryPartitionsAsync(IEnumerable<string> driversPaths, IProgress<int> progress)
            {
                Calls.Add("inject");
                // Progress is reported as 100 before a possible failure is returned.
                progress.Report(100);
                return InjectionFailure == null ? Task.CompletedTask : Task.FromException(InjectionFailure);
            }

            public Task<bool> InstallAppAsync(string msixPath)
            {
                Calls.Add("app " + System.IO.Path.GetFileName(msixPath));
                return AppFailure == null ? Task.FromResult(true) : Task.FromException<bool>(AppFailure);
            }

            public Task<bool> InstallAppFromWebAsync(string msixPath) => throw new NotSupportedException();

            public Task<bool> ProvisionAppAsync(string packageName, Version version)
            {
                Calls.Add($"provision {packageName} {version}");
                return Task.FromResult(true);
            }

            public Task<bool> UninstallAppAsync(string packageFullName)
            {
                Calls.Add("uninstall " + packageFullName);
                // Always reports false; the first run test shows the setup then recording
                // Ui_UninstallationFailed.
                return Task.FromResult(false);
            }

            public List<string> GetOldToolkitAppsExcluding(string excludedAppPackageFamiliyName)
            {
                Calls.Add("keep " + excludedAppPackageFamiliyName);
                // Returns one older toolkit package, so the run goes on to one uninstall attempt.
                return new List<string> { "Lanbero.SynergyToolkit_2.0.0.0_x64__3aj5vxw0sad08" };
            }

            public Task<bool> InstallRedistAsync(string redistPath)
            {
                Calls.Add("redist " + redistPath);
                return RedistFailure == null ? Task.FromResult(true) : Task.FromException<bool>(RedistFailure);
            }
        }

        /// <summary>
        /// The setup model with the start's procedures for a full installation and for extracting the
        /// drivers, over the bundle in the setup's own assembly and one device the INF lists. A given
        /// redistPath stands for a redistributables installer in the bundle.
        /// </summary>
        private static (SetupModel Model, List<int> Progress) CreateModel(Installers installers, string installedIntelDriver = null, string redistPath = null)
        {
            var logger = SetupTestEnvironment.CreateLogger();
            var fileSystem = new FileSystem();
            var extractor = new EmbeddedResourceExtractor(typeof(Program).Assembly);
            var bundle = new PlainDirectory(SetupTestEnvironment.NewTempDirectory());
            var driverRepository = new DriverRepository(extractor, fileSystem, logger);
            var infRepository = new InfRepository(new InfParser(fileSystem, s => new InfTargetOsVersion(s)), logger);
            var appRepository = new AppRepository(extractor, fileSystem, logger);
            // Order matters: the INF repository loads from the driver repository, and platform
            // detection needs the parsed NvmeMpDocument.
            driverRepository.LoadPackages(bundle);
            infRepository.Load(driverRepository);
            appRepository.LoadBundles(bundle);
            appRepository.AppPackage.RedistPath = redistPath;

            // Its hardware ID is the one the bundled INF lists, so detection finds a supported
            // controller.
            var device = new Device { DeviceId = "C1", HardwareIds = new[] { @"PCI\VEN_1E0F&DEV_0001" } };
            if (installedIntelDriver != null)
            {
                device.Driver = new Driver { DriverProviderName = "Intel", Version = Version.Parse(installedIntelDriver) };
            }

            var platform = new PlatformConfiguration(new HardwareCheckerDouble(device));
            platform.DetectPlatformConfiguration(infRepository.NvmeMpDocument);
            // The same object fills every installer role, the factory included, so one Calls list
            // records the whole run.
            var methods = new BaseSetupProcedureMethods(logger, installers, () => installers, installers, installers);

            // Only these two modes have procedures; the last test shows another mode ending in
            // SetupProcedure_UnexpectedSetupMode.
            var model = new SetupModel(logger, new Dictionary<SetupMode, Func<IConfig, IEnumerable<ISetupProcedure>>>
            {
                [SetupMode.FullInstallation] = _ => new ISetupProcedure[]
                {
                    new DriverSetupProcedure(logger, driverRepository, infRepository, platform, methods),
                    new AppSetupProcedure(logger, appRepository, methods)
                },
                [SetupMode.ExtractDrivers] = c => new ISetupProcedure[]
                {
                    new ExtractDriversSetupProcedure(logger, driverRepository) { DestinationRootDirectory = c.ExtractDriversRootPath }
                }
            });
            var progress = new List<int>();
            // Keeps every ProgressChanged value in order of arrival.
            model.ProgressChanged += (_, p) => progress.Add(p);
            return (model, progress);
        }

        /// <summary>
        /// An empty argument list runs these tests as a full installation.
        /// </summary>
        private static IConfig Config(params string[] args) => CommandLineParser.Parse(args, Program.ValidationRules);

        [Fact]
        public async Task FullInstallation_RunsDriverThenAppAndKeepsWarnings()
        {
            var installers = new Installers
            {
                InjectionFailure = new InvalidOperationException("no recovery partition"),
                RedistFailure = new Win32Exception(193, "not a valid application")
            };
            var (model, progress) = CreateModel(installers, installedIntelDriver: "2.6.0.0", redistPath: "VC_redist.x64.exe");

            var result = await model.RunSetup(Config());

            // Injection and redist failures are warnings, so the run still succeeds and needs a
            // reboot. Its errors list them, with the refused uninstall, in the order they
            // happened.
            Assert.True(result.IsSuccessful);
            Assert.True(result.NeedReboot);
            Assert.Equal(new[]
            {
                InternalErrorCode.SetupProcedure_DriverInjectionFailed, InternalErrorCode.AppInstaller_RedistributablesUnknownError, InternalErrorCode.Ui_UninstallationFailed
            }, result.Errors);
            // The driver comes first, then recovery injection, then the app side. That side is the
            // redist, the look-up of older toolkit apps excluding the current family, their
            // uninstall, the new package and its provisioning at 3.1.0.0.
            Assert.Equal(new[]
            {
                "driver lanbero.inf force=True", "inject", "redist VC_redist.x64.exe",
                "keep Lanbero.SynergyToolkit_3aj5vxw0sad08", "uninstall Lanbero.SynergyToolkit_2.0.0.0_x64__3aj5vxw0sad08",
                "app Tool.msix", "provision Lanbero.SynergyToolkit 3.1.0.0"
            }, installers.Calls);
            // Progress never decreases, and 25, 50 and 100 each occur in that order.
            Assert.Equal(progress.OrderBy(p => p), progress);
            Assert.Equal(new[] { 25, 50, 100 }, progress.Where(p => p is 25 or 50 or 100).Distinct());
            // A successful result that needs a reboot maps to SUCCESS_REBOOT_REQUIRED.
            Assert.Equal(WindowsError.SUCCESS_REBOOT_REQUIRED, Program.GetWindowsError(result));
        }

        [Fact]
        public async Task FullInstallation_StopsAtAFatalDriverError()
        {
            // A DriverInstallerException with DriverInstallFailed is fatal. Nothing after the
            // driver call runs, and force is False because no driver is installed on the device.
            var installers = new Installers { DriverFailure = new DriverInstallerException(InternalErrorCode.DriverInstaller_DriverInstallFailed, "0xE0000203") };
            var (model, progress) = CreateModel(installers);

            var result = await model.RunSetup(Config());

            Assert.False(result.IsSuccessful);
            Assert.Equal(new[] { InternalErrorCode.DriverInstaller_DriverInstallFailed }, result.Errors);
            Assert.Equal(new[] { "driver lanbero.inf force=False" }, installers.Calls);
            // Progress still ends at 100 when the run fails.
            Assert.Equal(100, progress.Last());
            Assert.Equal(WindowsError.INSTALL_FAILURE, Program.GetWindowsError(result));
        }

        [Fact]
        public async Task AWarningThenAFatalError_FailsWithBoth()
        {
            var installers = new Installers
            {
                InjectionFailure = new InvalidOperationException("no recovery partition"),
                AppFailure = new SetupException(InternalErrorCode.Setup_InstallationFailed, "deployment failed")
            };
            var (model, progress) = CreateModel(installers);

            var result = await model.RunSetup(Config());

            Assert.False(result.IsSuccessful);
            // The injection warning stays in the errors next to the fatal app error; only the
            // latter is classed as fatal.
            Assert.Equal(new[] { InternalErrorCode.SetupProcedure_DriverInjectionFailed, InternalErrorCode.Setup_InstallationFailed }, result.Errors);
            Assert.Equal(new[] { InternalErrorCode.Setup_InstallationFailed }, new ErrorCodesHandler().GetFatalErrors(result.Errors));
            Assert.Equal(100, progress.Last());
        }

        [Fact]
        public async Task ExtractDrivers_CopiesTheSetupsDriverPackage()
        {
            var (model, progress) = CreateModel(new Installers());
            var destination = SetupTestEnvironment.NewTempDirectory();

            var result = await model.RunSetup(Config("-extract", destination));

            Assert.True(result.IsSuccessful);
            // Order() sorts the names, so the check does not depend on the listing order of the
            // file system.
            Assert.Equal(new[] { "lanbero.cat", "lanbero.inf", "lanbero.sys" }, Directory.GetFiles(destination).Select(Path.GetFileName).Order());
            Assert.Equal(100, progress.Last());
        }

        [Fact]
        public async Task UnexpectedMode_FailsWithItsCode()
        {
            var (model, _) = CreateModel(new Installers());

            // -onlyapp parses to a mode missing from the model's dictionary.
            var result = await model.RunSetup(Config("-onlyapp"));

            Assert.Equal(new[] { InternalErrorCode.SetupProcedure_UnexpectedSetupMode }, result.Errors);
            Assert.False(result.IsSuccessful);
        }
    }
}
