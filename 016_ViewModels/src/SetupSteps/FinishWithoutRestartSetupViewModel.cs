/*
 * Final step when setup succeeded without needing a reboot: closing never prompts and returns
 * SUCCESS, and the OK button simply closes through the router.
 */
using System.Windows.Input;
using SetupCore.Interfaces.SystemApi;
using Interfaces.ViewModels;
using ViewModels.Base;

namespace ViewModels.SetupSteps
{
    public class FinishWithoutRestartSetupViewModel : StepViewModelBase, ISetupStepViewModel
    {
        private const string _dataTemplate = "FinishWithoutRestartDataTemplate";

        private readonly IWizardRouter _router;

        public FinishWithoutRestartSetupViewModel(IWizardRouter router)
        {
            _router = router;
            CloseReason.ShouldPromptOpened = false;
            CloseReason.CloseRetCode = WindowsError.SUCCESS;
            OkCommand = new RelayCommand(_router.Close);
        }

        public string DataTemplate => _dataTemplate;

        public ICommand OkCommand { get; }
    }
}
