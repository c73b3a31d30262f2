/*
 * Builds each wizard step's view model, handing it the router that asked for it plus the
 * dependencies that step needs. Services wrapped in Lazy are resolved only on their first Value
 * access, so the license loaders, setup model, restart API, platform configuration and error
 * handler are created only when a step that uses them is first built; later calls reuse that same
 * instance. Every Create method returns a new object each time and nothing is cached here, so a
 * step's own state lasts only as long as that instance. The failure steps take a close action
 * instead of a router.
 */
using System.Collections.Generic;
using Interfaces;
using Interfaces.Config;
using Interfaces.Repositories;
using Interfaces.ViewModels;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Hardware;
using SetupCore.Interfaces.Inf;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.Platform;
using SetupCore.Interfaces.SystemApi;
using ViewModels.SetupSteps;

namespace ViewModels
{
    using System;

    public class SetupStepViewModelsFactory : ISetupStepViewModelsFactory
    {
        private readonly ILogger _logger;
        private readonly Version _kitVersion;
        private readonly string _toolkitVersion;
        private readonly IAppRepository _appRepository;
        private readonly IInfRepository _infRepository;
        private readonly IInfChecker _infChecker;
        private readonly IHardwareChecker _hardwareChecker;
        private readonly Lazy<ILicenseLoader> _licenseLoader;
        private readonly Lazy<ITelemetryLicenseLoader> _telemetryLicenseLoader;
        private readonly Lazy<ISetupModel> _setupModel;
        private readonly Lazy<ISystemRestartApi> _systemRestartApi;

        private readonly Lazy<IPlatformConfiguration> _platformConfiguration;

        private readonly Lazy<IErrorCodesHandler> _errorMessageCreator;

        /// <summary>
        /// The constructor reads _appRepository.AppPackage.AppVersion, so appRepository must be
        /// non-null and already hold an AppPackage when it runs, or construction throws.
        /// </summary>
        public SetupStepViewModelsFactory(Lazy<ISetupModel> setupModel,
            Lazy<ILicenseLoader> licenseLoader,
            Lazy<ITelemetryLicenseLoader> telemetryLicenseLoader,
            Lazy<ISystemRestartApi> systemRestartApi,
            Lazy<IPlatformConfiguration> platformConfiguration,
            ILogger logger, Version kitVersion, IAppRepository appRepository, IInfRepository infRepository, IInfChecker infChecker, IHardwareChecker hardwareChecker, Lazy<IErrorCodesHandler> errorMessageCreator)
        {
            _licenseLoader = licenseLoader;
            _telemetryLicenseLoader = telemetryLicenseLoader;
            _kitVersion = kitVersion;
            _appRepository = appRepository;
            _infRepository = infRepository;
            _infChecker = infChecker;
            _hardwareChecker = hardwareChecker;
            _toolkitVersion = _appRepository.AppPackage.AppVersion;
            _logger = logger;
            _setupModel = setupModel;
            _systemRestartApi = systemRestartApi;
            _platformConfiguration = platformConfiguration;
            _errorMessageCreator = errorMessageCreator;
        }

        public ISetupStepViewModel CreateWelcomeViewModel(IWizardRouter router)
        {
            // Version.ToString renders only the components the version was created with, so a kit
            // version built from 1.2.3 is passed as "1.2.3".
            return new WelcomeStepViewModel(_kitVersion.ToString(), _appRepository, router, _platformConfiguration.Value);
        }

        public ISetupStepViewModel CreateLicenseStepViewModel(IWizardRouter router)
        {
            return new LicenseStepViewModel(_licenseLoader.Value, _platformConfiguration.Value, router);
        }

        /// <summary>
        /// The same config object supplied by the router goes to the warning-note, telemetry and
        /// component steps, which is how a choice made in one step is read in a later one.
        /// </summary>
        public ISetupStepViewModel CreateDriverSetupWarningNoteViewModel(IWizardRouter router, IConfig setupConfig)
        {
            return new DriverSetupWarningNoteViewModel(router, setupConfig, _setupModel.Value);
        }
        public ISetupStepViewModel CreateDowngradeDriverSetupWarningNoteViewModel(IWizardRouter router, IConfig setupConfig)
        {
            return new DriverDowngradeSetupWarningNoteViewModel(router, setupConfig, _setupModel.Value);
        }
        public ISetupStepViewModel CreateProgressViewModel(IWizardRouter router)
        {
            return new SetupProgressViewModel(_setupModel.Value, router);
        }

        public ISetupStepViewModel CreateTelemetryViewModel(IWizardRouter router, IConfig setupConfig)
        {
            // Telemetry also gets the INF repository and checker so its Back command can repeat
            // the unsupported-drive check made on component selection.
            return new TelemetryViewModel(_setupModel.Value, setupConfig, router, _telemetryLicenseLoader.Value, _infRepository, _infChecker);
        }
        public ISetupStepViewModel CreateComponentSelectionViewModel(IWizardRouter router, IConfig setupConfig)
        {
            return new ComponentSelectionViewModel(_setupModel.Value, _platformConfiguration.Value, setupConfig, router, _infRepository, _infChecker);
        }

        public ISetupStepViewModel CreateFinishViewModel(IWizardRouter router)
        {
            // Only this finish step needs the restart API, so only building it forces that Lazy to
            // resolve.
            return new FinishSetupViewModel(_systemRestartApi.Value, router);
        }

        public ISetupStepViewModel CreateFinishSetupWithoutRestartViewModel(IWizardRouter router)
        {
            return new FinishWithoutRestartSetupViewModel(router);
        }

        public ISetupStepViewModel CreateRestartFailedViewModel(IWizardRouter router)
        {
            return new RestartFailedViewModel(router);
        }

        /// <summary>
        /// needReboot and the warning codes are passed through unchanged; the warnings step decides
        /// what to show from them.
        /// </summary>
        public ISetupStepViewModel CreateSetupWarningsViewModel(IWizardRouter router, bool needReboot, IEnumerable<InternalErrorCode> warningCodes)
        {
            return new SetupWarningsViewModel(router, _errorMessageCreator.Value, needReboot, warningCodes);
        }

        /// <summary>
        /// This overload is used when setup throws, and the one below when setup completes with
        /// fatal error codes; both share the logger and the error-code handler.
        /// </summary>
        public ISetupStepViewModel CreateSetupFailedViewModel(Exception exception, Action closeAction)
        {
            return new SetupFailedViewModel(_logger, exception, _errorMessageCreator.Value, closeAction);
        }

        public ISetupStepViewModel CreateSetupFailedViewModel(IEnumerable<InternalErrorCode> codes, Action closeAction)
        {
            return new SetupFailedViewModel(_logger, codes, _errorMessageCreator.Value, closeAction);
        }
        /// <summary>
        /// Needs the platform configuration, so building this step also resolves that Lazy if no
        /// earlier step has.
        /// </summary>
        public ISetupStepViewModel CreateUnsupportedProductDetectionViewModel(IWizardRouter router)
            => new UnsupportedProductDetectionViewModel(router, _platformConfiguration.Value);
    }
}
