/*
 * Drives the setup wizard's view models without showing a window. Start wires the bundled driver,
 * app and licence resources, a fixed device list and a restart API that never restarts into
 * Program.StartWizard. StartWizard returns the main view model and, through an out parameter, the
 * router that moves between steps. Tests press Next through the current step's NextCommand, jump
 * to steps with the router, and hand AfterSetup a finished task to pick the end step. Other tests
 * check that every template name has an entry in StepTemplates.xaml and that the licence follows
 * the UI culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Interfaces;
using Interfaces.Config;
using Interfaces.SetupProcedures;
using Interfaces.ViewModels;
using SetupCore.Hardware;
using SetupCore.Inf;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Hardware;
using SetupCore.Interfaces.Platform;
using SetupCore.Interfaces.SystemApi;
using SetupCore.Platform;
using SetupCore.SystemApi;
using SetupLanbero;
using SetupLanbero.Config;
using SetupLanbero.EmbeddedResource;
using SetupLanbero.Repositories;
using SetupLanbero.SetupProcedures;
using SetupLanbero.Tools;
using ViewModels;
using ViewModels.SetupSteps;
using Xunit;

namespace Tests.Setup
{
    public class WizardTests
    {
        /// <summary>
        /// The hardware ID the bundled INF lists, so a device carrying it counts as a controller
        /// the driver serves.
        /// </summary>
        private const string ControllerId = @"PCI\VEN_1E0F&DEV_0001";

        private sealed class RestartDouble : ISystemRestartApi
        {
            /// <summary>
            /// Reports that no restart took place, so no test can reboot the machine.
            /// </summary>
            public bool RestartSystem() => false;
        }

        private class Wizard
        {
            public MainViewModel Main;
            public IWizardRouter Router;
            public IConfig Config;
            /// <summary>
            /// Set by the close callback given to StartWizard; null means the wizard has not
            /// closed.
            /// </summary>
            public WindowsError? ClosedWith;
            /// <summary>
            /// The same dictionary object the SetupModel receives, so modes added after Start are
            /// used by later runs.
            /// </summary>
            public readonly System.Collections.Generic.Dictionary<SetupMode, Func<IConfig, System.Collections.Generic.IEnumerable<ISetupProcedure>>> Modes = new();

            /// <summary>
            /// What a window's Next button does on the current step.
            /// </summary>
            public void Next()
            {
                // Executes only when CanExecute allows, as a disabled button ignores a click.
                var next = Step<ICommand>("NextCommand");
                if (next.CanExecute(null))
                {
                    next.Execute(null);
                }
            }

            /// <summary>
            /// Reads a named property of whichever step is current by reflection; a missing
            /// property makes GetProperty return null and the call throw.
            /// </summary>
            public T Step<T>(string property) => (T)Main.CurrentStep.GetType().GetProperty(property).GetValue(Main.CurrentStep);
        }

        /// <summary>
        /// The wizard as the setup's start builds it, over the setup's own bundle (a driver whose INF
        /// lists ControllerId, and an app package) and licences, and the given devices.
        /// </summary>
        private static Wizard Start(params IDevice[] devices)
        {
            var logger = SetupTestEnvironment.CreateLogger();
            var fileSystem = new FileSystem();
            var extractor = new EmbeddedResourceExtractor(typeof(Program).Assembly);
            var bundle = new PlainDirectory(SetupTestEnvironment.NewTempDirectory());
            // The same checker goes to platform detection, the INF checker and the wizard, so all
            // three see the same devices.
            var hardwareChecker = new HardwareCheckerDouble(devices);
            var driverRepository = new DriverRepository(extractor, fileSystem, logger);
            var infRepository = new InfRepository(new InfParser(fileSystem, s => new InfTargetOsVersion(s)), logger);
            var appRepository = new AppRepository(extractor, fileSystem, logger);
            driverRepository.LoadPackages(bundle);
            infRepository.Load(driverRepository);
            appRepository.LoadBundles(bundle);
            var platform = new PlatformConfiguration(hardwareChecker);
            platform.DetectPlatformConfiguration(infRepository.NvmeMpDocument);

            // An empty command line gives the default config, which the wizard's steps then
            // update, as SetupMode shows after the component step.
            var wizard = new Wizard { Config = CommandLineParser.Parse(Array.Empty<string>(), Program.ValidationRules) };
            wizard.Main = Program.StartWizard(wizard.Config, logger, extractor, new SetupModel(logger, wizard.Modes),
                new Lazy<IPlatformConfiguration>(platform), appRepository, infRepository, new InfChecker(logger, hardwareChecker), hardwareChecker,
                new Lazy<ISystemRestartApi>(new RestartDouble()), code => wizard.ClosedWith = code, out wizard.Router);
            return wizard;
        }

        /// <summary>
        /// The controller the INF lists, with no connected drives.
        /// </summary>
        private static Device Controller() => new Device { DeviceId = "C1", Name = "NVMe", HardwareIds = new[] { ControllerId }, ConnectedDrives = Array.Empty<string>() };

        /// <summary>
        /// A disk on a device without ControllerId; with it present, the route after the component
        /// step changes to the downgrade warning.
        /// </summary>
        private static Device LanberoDiskOnOtherController() => new Device { DeviceId = "D2", Name = "Disk", HardwareIds = new[] { @"SCSI\DiskLANBERO" }, ConnectedDrives = new[] { "LANBERO SSD" } };

        [Theory]
        [InlineData(false, "TelemetryDataTemplate")]
        [InlineData(true, "DriverDowngradeSetupWarningNoteDataTemplate")]
        public void Routes_FromWelcomeThroughLicenceAndComponents(bool unsupportedLanberoDrive, string afterComponents)
        {
            // With the extra disk the component step leads to the downgrade warning; without it,
            // to telemetry.
            var wizard = unsupportedLanberoDrive ? Start(Controller(), LanberoDiskOnOtherController()) : Start(Controller());

            var welcome = Assert.IsType<WelcomeStepViewModel>(wizard.Main.CurrentStep);
            Assert.Equal("3.1.0.0", welcome.ToolKitVersion);
            wizard.Next();

            var licence = Assert.IsType<LicenseStepViewModel>(wizard.Main.CurrentStep);
            // Next stays disabled until the licence is accepted.
            Assert.False(licence.IsNextEnabled);
            licence.IsLicenseAccepted = true;
            Assert.True(licence.IsNextEnabled);
            wizard.Next();

            var components = Assert.IsType<ComponentSelectionViewModel>(wizard.Main.CurrentStep);
            // The driver is preselected, so Next from here sets FullInstallation.
            Assert.True(components.IsDriverInstallationChecked);
            wizard.Next();

            Assert.Equal(SetupMode.FullInstallation, wizard.Config.SetupMode);
            Assert.Equal(afterComponents, wizard.Main.CurrentStep.DataTemplate);
        }

        [Theory]
        [InlineData(nameof(IWizardRouter.LicenseStepViewModel), nameof(LicenseStepViewModel.IsLicenseAccepted))]
        [InlineData(nameof(IWizardRouter.TelemetryViewModel), nameof(TelemetryViewModel.IsAcceptTheNoticeChecked))]
        public void LicenceAndTelemetryNotice_RefuseNextUntilAccepted(string step, string acceptance)
        {
            var wizard = Start(Controller());
            // Fetches the router's step property named by the theory data.
            var stepViewModel = (ISetupStepViewModel)typeof(IWizardRouter).GetProperty(step).GetValue(wizard.Router);
            wizard.Router.MoveToStep(stepViewModel);
            var nextEnabledChanged = false;
            // Subscribed before acceptance, so the test can check that ticking the box raises
            // CanExecuteChanged, which a bound button needs in order to re-enable.
            wizard.Step<ICommand>("NextCommand").CanExecuteChanged += (_, _) => nextEnabledChanged = true;

            // Next is ignored while not accepted, and the step stays current.
            wizard.Next();
            Assert.Same(stepViewModel, wizard.Main.CurrentStep);

            stepViewModel.GetType().GetProperty(acceptance).SetValue(stepViewModel, true);
            Assert.True(nextEnabledChanged);
            wizard.Next();
            Assert.NotSame(stepViewModel, wizard.Main.CurrentStep);
        }

        /// <summary>
        /// After the setup, the accepted notice installs the bundle's client app, the telemetry data
        /// sender, through the procedure the start gives that mode.
        /// </summary>
        [Fact]
        public void TelemetryNoticeAccepted_InstallsTheDataSender()
        {
            var wizard = Start(Controller());
            var logger = SetupTestEnvironment.CreateLogger();
            var clientAppRepository = new ClientAppRepository(new EmbeddedResourceExtractor(typeof(Program).Assembly), new FileSystem(), logger);
            var clientAppPath = SetupTestEnvironment.NewTempDirectory();
            // Added after Start; the procedure loads the client bundle into a fresh folder and
            // installs into clientAppPath.
            wizard.Modes[SetupMode.ClientAppInstallation] = _ =>
            {
                clientAppRepository.LoadBundles(new PlainDirectory(SetupTestEnvironment.NewTempDirectory()));
                return new[] { new ClientAppSetupProcedure(logger, clientAppRepository) { ClientAppPath = clientAppPath } };
            };
            wizard.Router.MoveToStep(wizard.Router.TelemetryViewModel);
            ((TelemetryViewModel)wizard.Main.CurrentStep).IsAcceptTheNoticeChecked = true;

            wizard.Next();

            // The test expects both files right after Next, so Next on the accepted notice runs
            // ClientAppInstallation through.
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(clientAppPath, "TeltaNia.dll")));
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(clientAppPath, "TeltaNia.json")));
        }

        /// <summary>
        /// A reboot leads to the restart finish. Plain success, or success carrying only the
        /// registry-setting code, leads to the plain finish; that code is neither fatal nor a user
        /// warning. A failure leads to the failed step.
        /// </summary>
        public static TheoryData<SetupResult, string> SetupResults => new()
        {
            { SetupResult.Success(needReboot: true), "FinishSetupDataTemplate" },
            { SetupResult.Success(), "FinishWithoutRestartDataTemplate" },
            { new SetupResult(true, false, new[] { InternalErrorCode.SetupProcedure_MupComponentRegistrySettingFailed }), "FinishWithoutRestartDataTemplate" },
            { SetupResult.Failure(InternalErrorCode.Setup_PlatformNotSupported), "SetupFailedDataTemplate" },
        };

        [Theory]
        [MemberData(nameof(SetupResults))]
        public async Task AfterSetup_ChoosesTheEndStepFromTheResult(SetupResult result, string expected)
        {
            var wizard = Start(Controller());

            // AfterSetup takes the setup's task, so both a result and a faulted task can be
            // passed.
            await wizard.Router.AfterSetup(Task.FromResult<ISetupResult>(result));

            Assert.Equal(expected, wizard.Main.CurrentStep.DataTemplate);
        }

        [Fact]
        public async Task AfterSetup_WarningsLeadToTheRestartFinishAndAFailureShowsItsMessage()
        {
            var wizard = Start(Controller());
            // A warning is shown first through its template; Next then goes to the restart finish
            // because the result needs a reboot.
            await wizard.Router.AfterSetup(Task.FromResult<ISetupResult>(SetupResult.Warning(InternalErrorCode.SetupProcedure_DriverInjectionFailed, needReboot: true)));
            Assert.Equal("DriverInjectionFailedDataTemplate", wizard.Step<string>("CurrentWarningDataTemplate"));
            wizard.Next();
            Assert.IsType<FinishSetupViewModel>(wizard.Main.CurrentStep);

            // A faulted task ends on the failed step, whose message is the resource key of the
            // exception's code.
            await wizard.Router.AfterSetup(Task.FromException<ISetupResult>(new global::SetupCore.SetupException(InternalErrorCode.Setup_PlatformNotSupported, "no device")));
            var failed = Assert.IsType<SetupFailedViewModel>(wizard.Main.CurrentStep);
            Assert.Equal(new[] { "ERROR_PLATFORM_NOT_SUPPORTED" }, failed.ErrorMessages);
        }

        [Fact]
        public void Close_PromptsOnAStepThatAsksAndClosesAtOnceOnTheFailedStep()
        {
            var wizard = Start(Controller());

            // On the welcome step Close opens a confirmation instead of closing, and Yes then
            // closes with INSTALL_USEREXIT.
            wizard.Main.CloseCommand.Execute(null);
            Assert.True(wizard.Main.IsCloseDialogOpened);
            Assert.Null(wizard.ClosedWith);
            wizard.Main.YesCommand.Execute(null);
            Assert.Equal(WindowsError.INSTALL_USEREXIT, wizard.ClosedWith);

            wizard.ClosedWith = null;
            // On the error step Close exits at once with INSTALL_FAILURE, without a prompt.
            wizard.Router.MoveToErrorStep(new InvalidOperationException("broken"));
            wizard.Main.CloseCommand.Execute(null);
            Assert.Equal(WindowsError.INSTALL_FAILURE, wizard.ClosedWith);
        }

        /// <summary>
        /// The window shows each step, warning and close prompt through the template its name names;
        /// a name without one in StepTemplates.xaml fails the window when it comes up.
        /// </summary>
        [Fact]
        public async Task Templates_EveryStepWarningAndClosePromptNameHasOne()
        {
            var wizard = Start(Controller());
            // Every step the router exposes, plus the error step and the warning step reached only
            // through MoveToErrorStep and AfterSetup.
            var steps = typeof(IWizardRouter).GetProperties().Select(p => (ISetupStepViewModel)p.GetValue(wizard.Router)).ToList();
            wizard.Router.MoveToErrorStep(new InvalidOperationException("broken"));
            steps.Add(wizard.Main.CurrentStep);
            await wizard.Router.AfterSetup(Task.FromResult<ISetupResult>(SetupResult.Warning(InternalErrorCode.SetupProcedure_DriverInjectionFailed)));
            steps.Add(wizard.Main.CurrentStep);
            // Warning templates for every code at once; the handler yields four distinct names.
            var warnings = new ErrorCodesHandler().GetFilteredWarningsDataTemplates(Enum.GetValues<InternalErrorCode>());
            // Close prompt keys name templates as well, so they are checked alongside the step and
            // warning names.
            var names = steps.Select(s => s.DataTemplate).Concat(warnings).Concat(steps.Select(s => s.CloseReason.CloseInformationKey)).Distinct().ToList();

            var directory = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test output folder to the solution root; if StorageTool.sln is
            // never found, Parent becomes null and the loop throws.
            while (!System.IO.File.Exists(System.IO.Path.Combine(directory.FullName, "StorageTool.sln")))
            {
                directory = directory.Parent;
            }

            var templates = System.Xml.Linq.XDocument.Load(System.IO.Path.Combine(directory.FullName, "002_SetupLanbero", "src", "SetupLanbero", "StepTemplates.xaml"));
            // Template names are the XAML x:Key attributes of the dictionary's top-level elements;
            // an element without one adds null to the set.
            var keys = templates.Root.Elements().Select(e => (string)e.Attribute(System.Xml.Linq.XName.Get("Key", "http://schemas.microsoft.com/winfx/2006/xaml"))).ToHashSet();
            Assert.Equal(4, warnings.Count());
            Assert.Empty(names.Where(n => !keys.Contains(n)));
        }

        [Theory]
        [InlineData("fr-FR", "<p>Licence (fr)</p>")]
        [InlineData("de-DE", "<p>Licence (neutral)</p>")]
        public async Task LicenceLoader_PicksTheUiCultureOrFallsBack(string culture, string expected)
        {
            // Saved here and restored in finally, so a failed assertion does not leave the thread
            // on the test's culture.
            var (ui, current) = (CultureInfo.CurrentUICulture, CultureInfo.CurrentCulture);
            try
            {
                CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo(culture);
                // Reads licences embedded in the test assembly, not the setup's: fr-FR has its
                // own, and de-DE falls back to the neutral one.
                var loader = new LicenseLoader(new EmbeddedResourceExtractor(typeof(WizardTests).Assembly));

                await loader.LoadLicenseAsync();

                Assert.Equal(expected, loader.LicenseContent.Trim());
            }
            finally
            {
                (CultureInfo.CurrentUICulture, CultureInfo.CurrentCulture) = (ui, current);
            }
        }
    }
}
