/*
 * Moves the wizard between steps and turns a finished setup task into the next step. Each step
 * property asks the factory for a new view model, passing this router and, where needed, the
 * shared config, so going back never reuses an earlier instance. MoveToStep hands a step to the
 * injected switch action and Close calls the injected close action; the router keeps no
 * current-step state of its own. Both AfterSetup overloads await the setup task and catch any
 * exception from it, so a thrown setup error becomes a failure step instead of escaping.
 */
using System;
using System.Collections.Generic;
using Interfaces;
using Interfaces.Config;
using Interfaces.SetupProcedures;
using Interfaces.ViewModels;
using System.Threading.Tasks;
using SetupCore.Interfaces;
using Tools;

namespace ViewModels
{
    public class WizardRouter : IWizardRouter
    {
        private readonly Action<ISetupStepViewModel> _switchToView;
        private readonly Action _closeAction;
        private readonly IConfig _setupConfig;
        private readonly ISetupStepViewModelsFactory _stepsFactory;
        private readonly IErrorCodesHandler _errorCodesHandler;

        public WizardRouter(ISetupStepViewModelsFactory stepsFactory, IConfig setupConfig, IErrorCodesHandler errorCodesHandler,
            Action<ISetupStepViewModel> switchToView, Action closeAction)
        {
            _setupConfig = setupConfig;
            _stepsFactory = stepsFactory;
            _switchToView = switchToView;
            _closeAction = closeAction;
            _errorCodesHandler = errorCodesHandler;
        }

        /// <summary>
        /// Reading any of these properties constructs a step; read it once and pass the result
        /// along if the same instance is needed twice.
        /// </summary>
        public ISetupStepViewModel WelcomeViewModel => _stepsFactory.CreateWelcomeViewModel(this);

        public ISetupStepViewModel LicenseStepViewModel => _stepsFactory.CreateLicenseStepViewModel(this);

        public ISetupStepViewModel DriverSetupWarningNoteViewModel => _stepsFactory.CreateDriverSetupWarningNoteViewModel(this, _setupConfig);
        public ISetupStepViewModel DriverDowngradeSetupWarningNoteViewModel => _stepsFactory.CreateDowngradeDriverSetupWarningNoteViewModel(this, _setupConfig);

        public ISetupStepViewModel ProgressViewModel => _stepsFactory.CreateProgressViewModel(this);

        public ISetupStepViewModel ComponentSelectionViewModel => _stepsFactory.CreateComponentSelectionViewModel(this, _setupConfig);

        public ISetupStepViewModel TelemetryViewModel => _stepsFactory.CreateTelemetryViewModel(this, _setupConfig);

        public ISetupStepViewModel FinishViewModel => _stepsFactory.CreateFinishViewModel(this);

        public ISetupStepViewModel FinishWithoutRestartViewModel => _stepsFactory.CreateFinishSetupWithoutRestartViewModel(this);

        public ISetupStepViewModel RestartFailedViewModel => _stepsFactory.CreateRestartFailedViewModel(this);
        public ISetupStepViewModel UnsupportedProductDetectionViewModel => _stepsFactory.CreateUnsupportedProductDetectionViewModel(this);

        public void MoveToStep(ISetupStepViewModel step)
        {
            _switchToView(step);
        }

        public void MoveToErrorStep(Exception ex)
        {
            _switchToView(_stepsFactory.CreateSetupFailedViewModel(ex, _closeAction));
        }

        /// <summary>
        /// The caller chooses the success step here; warnings on a successful result are not
        /// examined in this overload.
        /// </summary>
        public async Task AfterSetup(Task<ISetupResult> setupTask, ISetupStepViewModel finishView)
        {
            try
            {
                var result = await setupTask;
                if (result.IsSuccessful)
                {
                    MoveToStep(finishView);
                }
                else
                {
                    // Only the codes the handler classifies as fatal reach the failure step, not
                    // the full error list.
                    IEnumerable<InternalErrorCode> errors = _errorCodesHandler.GetFatalErrors(result.Errors);
                    MoveToErrorStep(errors);
                }
            }
            catch (Exception ex)
            {
                MoveToErrorStep(ex);
            }
        }

        public async Task AfterSetup(Task<ISetupResult> setupTask)
        {
            try
            {
                var result = await setupTask;
                if (result.IsSuccessful)
                {
                    // A successful result can still carry errors; those the handler marks for the
                    // user turn the success into a warnings step.
                    IEnumerable<InternalErrorCode> warnings = _errorCodesHandler.GetWarningCodesForUser(result.Errors);
                    // Example: success with no user warnings and NeedReboot true leads to the
                    // restart finish step; the same result with NeedReboot false leads to the
                    // finish without restart.
                    if (warnings.IsEmpty())
                    {
                        if (result.NeedReboot)
                        {
                            MoveToStep(FinishViewModel);
                        }
                        else
                        {
                            MoveToStep(FinishWithoutRestartViewModel);
                        }
                    }
                    else
                    {
                        // The reboot flag travels with the warnings, since this path skips both
                        // finish steps.
                        MoveToWarning(result.NeedReboot, warnings);
                    }
                }
                else
                {
                    IEnumerable<InternalErrorCode> errors = _errorCodesHandler.GetFatalErrors(result.Errors);
                    MoveToErrorStep(errors);
                }
            }
            catch (Exception ex)
            {
                MoveToErrorStep(ex);
            }
        }

        public void Close()
        {
            _closeAction();
        }

        private void MoveToWarning(bool needReboot, IEnumerable<InternalErrorCode> warnings)
        {
            MoveToStep(_stepsFactory.CreateSetupWarningsViewModel(this, needReboot, warnings));
        }
        
        /// <summary>
        /// Like MoveToErrorStep(Exception), this calls the switch action directly and gives the
        /// failure step the close action, so that step receives no router.
        /// </summary>
        private void MoveToErrorStep(IEnumerable<InternalErrorCode> codes)
        {
            _switchToView(_stepsFactory.CreateSetupFailedViewModel(codes, _closeAction));
        }
    }
}
