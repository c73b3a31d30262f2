/*
 * Creates the view model for each wizard step. Every creator except the two failure overloads
 * takes the IWizardRouter that the step uses for navigation. Four of them, the two driver warning
 * notes, component selection and telemetry, also take the IConfig. The failure overloads get no
 * router and instead receive a close Action.
 */
using System;
using System.Collections.Generic;
using Interfaces.Config;
using SetupCore.Interfaces;

namespace Interfaces.ViewModels
{
    public interface ISetupStepViewModelsFactory
    {
        ISetupStepViewModel CreateWelcomeViewModel(IWizardRouter router);

        ISetupStepViewModel CreateLicenseStepViewModel(IWizardRouter router);

        ISetupStepViewModel CreateDriverSetupWarningNoteViewModel(IWizardRouter router, IConfig setupConfig);

        ISetupStepViewModel CreateDowngradeDriverSetupWarningNoteViewModel(IWizardRouter router, IConfig setupConfig);

        ISetupStepViewModel CreateProgressViewModel(IWizardRouter router);

        ISetupStepViewModel CreateComponentSelectionViewModel(IWizardRouter router, IConfig setupConfig);

        ISetupStepViewModel CreateFinishViewModel(IWizardRouter router);

        ISetupStepViewModel CreateTelemetryViewModel(IWizardRouter router, IConfig setupConfig);

        ISetupStepViewModel CreateRestartFailedViewModel(IWizardRouter router);

        /// <summary>
        /// Builds the failure step from an exception; the other overload builds it from a list of
        /// error codes, and both run closeAction on close.
        /// </summary>
        ISetupStepViewModel CreateSetupFailedViewModel(Exception ex, Action closeAction);

        ISetupStepViewModel CreateSetupFailedViewModel(IEnumerable<InternalErrorCode> codes, Action closeAction);

        ISetupStepViewModel CreateFinishSetupWithoutRestartViewModel(IWizardRouter router);

        /// <summary>
        /// The warnings step takes the reboot flag and the warning codes directly instead of an
        /// IConfig.
        /// </summary>
        ISetupStepViewModel CreateSetupWarningsViewModel(IWizardRouter router, bool needReboot, IEnumerable<InternalErrorCode> warningCodes);
        ISetupStepViewModel CreateUnsupportedProductDetectionViewModel(IWizardRouter router);
    }
}
