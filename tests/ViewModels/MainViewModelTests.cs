/*
 * An end-to-end check of MainViewModel, built from the real view models and use cases. The drives
 * come from the Rig doubles, and Web stands in for the network and the installer. The test runs a
 * self-test so the drive's firmware update is blocked, and checks that the app-update status is
 * computed from the online package. It then cancels the scan and rescans. Until comes in through
 * the static import of DriveTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml;
using Domain.DataInterfaces;
using Domain.Entities;
using Domain.Interfaces;
using Domain.UseCases;
using Presentation.Interfaces;
using Presentation.ViewModels;
using Xunit;
using static Tests.ViewModels.DriveTests;

namespace Tests.ViewModels
{
    public class MainViewModelTests
    {
        // A newer package from another publisher, offered on Windows 11 (10.0.22631) for a reinstall.
        private const string OnlineVersion = "<?xml version=\"1.0\"?><AppInstaller Uri=\"https://vendor.example/toolkit.appinstaller\">"
            + "<MainPackage Version=\"1.3.0.0\" Publisher=\"CN=Other Vendor\" Name=\"Toolkit\" Uri=\"https://vendor.example/toolkit.msix\"/></AppInstaller>";

        [Fact]
        public async Task AnUpdateIsOfferedWhileAScanKeepsItsDriveBusyAndARescanWaitsForEveryScreen()
        {
            var rig = new Rig();
            // Drive 0 is the OS drive, so the system screen later shows its product name.
            rig.AddDrive(0, "NVMe drive", isOsDrive: true);
            // Registering a Scan makes self-tests available on drive 0 and lets the test end it.
            var scan = rig.Executor.Scans[0] = new Scan();
            // A Firmware double is OutOfDate, so drive 0 is offered an update.
            rig.Executor.Firmware[0] = new Firmware();
            // Every URL fetched returns the OnlineVersion XML.
            var web = new Web { Content = OnlineVersion };
            var logger = rig.Logger;
            var notifier = rig.Notifier;
            // Web's install, uninstall, launch and restart members throw. Nothing in this test may
            // therefore start an actual toolkit update or restart. The update check compares the
            // online package against the current package "CN=Vendor", Toolkit, 1.0.
            var main = new MainViewModel(new ContextSwitcher(),
                new SystemContainerViewModel(new SystemInformationViewModel(new SystemInformationEntity(),
                    new ShowSystemInfoUseCase(logger, rig.Executor, () => new SystemInformationEntity()), notifier), rig.ShowDriveInfo, notifier, logger),
                rig.DriveContainer(),
                new AboutInformationViewModel(new ShowAboutInfoUseCase(logger, web, (name, copyright, url, version) => new ThirdPartyInfoEntity(name, copyright, url, version),
                        typeof(Rig).Assembly, (product, copyright, components, build) => new ApplicationInfoEntity(product, copyright, components, build), "1.0", Assembly.Load),
                    notifier, rig.Fetcher),
                new RaidContainerViewModel(() => throw new NotSupportedException(), () => throw new NotSupportedException(), () => throw new NotSupportedException(), () => throw new NotSupportedException(), notifier),
                notifier, rig.SettingsUseCase, rig.RescanUseCase,
                new PerformToolkitUpdateUseCase(web, web, logger, new AppRestartUseCase(logger, web)),
                new CheckForToolkitUpdateUseCase(logger, web, new MsixPackageEntity("CN=Vendor", "Toolkit", new Version(1, 0)),
                    xml => { var document = new XmlDocument(); document.LoadXml(xml); return document; },
                    (publisher, name, version) => new MsixPackageEntity(publisher, name, version),
                    (current, online, status, installerUrl, msixUrl) => new ToolkitUpdateEntity(current, online, status, installerUrl, msixUrl),
                    "https://vendor.example/toolkit.appinstaller", "Toolkit"),
                logger);
            // The rig holds one drive, so Single fails if the container lists any other number.
            var drive = main.DiskContainerViewModel.DriveSwitchViewModelList.Single().DriveFeaturesViewModel;

            // While the scan runs, the firmware update on the same drive is shown as blocked.
            drive.DiagnosticScanSelector.DiskDiagnosticScanViewModel.RunCommand.Execute(null);
            Assert.Equal(FirmwareUpdateVisualStatus.FeatureIsBlocked, drive.FirmwareUpdateViewModel.VisualStatus);
            // The status is computed from the fetched package: a newer version from a different
            // publisher is expected to count as a recommended update.
            await main.SetVisualStatusAsync();
            Assert.Equal(MainViewModelVisualStatus.RecommendedUpdateAvailable, main.VisualStatus);

            // Cancel releases the Scan double, but its completion runs asynchronously, so the test
            // waits for the firmware status to return to UpdateRequired.
            drive.DiagnosticScanSelector.DiskDiagnosticScanViewModel.CancelCommand.Execute(null);
            await Until(() => drive.FirmwareUpdateViewModel.VisualStatus == FirmwareUpdateVisualStatus.UpdateRequired);
            await main.RescanAsync();
            // Once RescanAsync returns, no container may still be updating, which shows the rescan
            // waits for every screen.
            Assert.False(main.DiskContainerViewModel.IsUpdating || main.SystemContainerViewModel.IsUpdating || main.AboutInformationViewModel.IsUpdating || main.RaidContainerVm.IsUpdating);
            // A rescan replaces the drive's view model instead of reusing the old one.
            Assert.NotSame(drive, main.DiskContainerViewModel.DriveSwitchViewModelList.Single().DriveFeaturesViewModel);
            Assert.Equal("NVMe drive", main.SystemContainerViewModel.SystemDrive.ProductName);
            // The update status computed earlier must survive the rescan.
            Assert.Equal(MainViewModelVisualStatus.RecommendedUpdateAvailable, main.VisualStatus);
        }

        /// <summary>
        /// The update server, the installer and the third-party notices, which face the network
        /// and Windows.
        /// </summary>
        private class Web : IHttpClientProvider, IThirdPartyAssemblyInfoProvider, IAppInstallerProvider, IToolkitUpdateProvider, IAppRestartProvider
        {
            /// <summary>
            /// Returned for any URL asked for.
            /// </summary>
            public string Content;
            public Task<string> GetFileContentAsStringAsync(string url) => Task.FromResult(Content);
            public IEnumerable<IThirdPartyAssemblyDto> GetCopyright() => new List<IThirdPartyAssemblyDto>();
            /// <summary>
            /// The installer and restart members throw, so any call to them fails the test.
            /// </summary>
            public Task<bool> InstallAppFromWebAsync(string appInstallerUrl) => throw new NotSupportedException();
            public Task<bool> ProvisionAppAsync(string packageName, Version version) => throw new NotSupportedException();
            public Task<bool> UninstallApplication(string packageFullName) => throw new NotSupportedException();
            public List<string> GetOldToolkitAppsExcluding(string currentAppPackageFamilyName) => throw new NotSupportedException();
            public Task<IToolkitUpdateResult> InstallUpdate() => throw new NotSupportedException();
            public Task<bool> LaunchApplication(string packageName, string publisher, Version version) => throw new NotSupportedException();
            public uint RegisterAppRestart(string commandLine, AppRestartFlags flags) => throw new NotSupportedException();
        }
    }
}
