/*
 * Final step when setup needs a reboot. Until the user restarts, closing prompts with the restart
 * warning text and returns SUCCESS_REBOOT_REQUIRED. Restart asks the system to reboot. If that
 * call reports failure, the wizard moves to the restart-failed step; otherwise the close reason
 * switches to no prompt and SUCCESS_REBOOT_INITIATED before the router closes.
 */
using Interfaces.ViewModels;
using SetupCore.Interfaces.SystemApi;
using System.Windows.Input;
using ViewModels.Base;

namespace ViewModels.SetupSteps
{
    public class FinishSetupViewModel : StepViewModelBase, ISetupStepViewModel
    {
        private const string _dataTemplate = "FinishSetupDataTemplate";
        private const string _closeWarningResourceKey = "CLOSE_RESTART_APP_PROMPT";

        private readonly ISystemRestartApi _systemRestartApi;
        private readonly IWizardRouter _router;

        public FinishSetupViewModel(ISystemRestartApi systemRestartApi, IWizardRouter router)
        {
            _router = router;
            _systemRestartApi = systemRestartApi;

            CloseReason.CloseInformationKey = _closeWarningResourceKey;
            CloseReason.CloseRetCode = WindowsError.SUCCESS_REBOOT_REQUIRED;
            CloseReason.ShouldPromptOpened = true;
            RestartCommand = new RelayCommand(Restart);
        }

        public string DataTemplate => _dataTemplate;

        public ICommand RestartCommand { get; }

        private void Restart()
        {
            if (!_systemRestartApi.RestartSystem())
            {
                _router.MoveToStep(_router.RestartFailedViewModel);
            }
            else
            {
                // Set before Close so a close path that reads this step's CloseReason, as
                // MainViewModel does, exits with no prompt and the reboot-initiated code.
                CloseReason.ShouldPromptOpened = false;
                CloseReason.CloseRetCode = WindowsError.SUCCESS_REBOOT_INITIATED;
                _router.Close();
            }
        }
    }
}
