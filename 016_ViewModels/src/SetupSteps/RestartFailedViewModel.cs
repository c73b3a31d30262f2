/*
 * Step whose only command closes the wizard through the router. The constructor sets its close
 * reason to the SUCCESS_RESTART_REQUIRED return code and clears ShouldPromptOpened.
 */
using System.Windows.Input;
using Interfaces.ViewModels;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.SystemApi;
using ViewModels.Base;

namespace ViewModels.SetupSteps
{
    public class RestartFailedViewModel : StepViewModelBase, ISetupStepViewModel
    {
        private const string _dataTemplate = "RestartFailedDataTemplate";

        public RestartFailedViewModel(IWizardRouter router)
        {
            // Throws on a null router before its Close method is captured into the command.
            router.ThrowOnNull(nameof(router));
            QuitCommand = new RelayCommand(router.Close);
            CloseReason.ShouldPromptOpened = false;
            CloseReason.CloseRetCode = WindowsError.SUCCESS_RESTART_REQUIRED;
        }

        public string DataTemplate => _dataTemplate;

        public ICommand QuitCommand { get; }
    }
}
