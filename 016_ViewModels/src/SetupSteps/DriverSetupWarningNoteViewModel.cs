/*
 * Shows a driver setup note between the license and component selection steps: Next goes on to
 * component selection, Back returns to the license step and Cancel closes through the router.
 */
using Interfaces;
using Interfaces.Config;
using Interfaces.ViewModels;
using System.Windows.Input;
using ViewModels.Base;
using SetupCore.Interfaces.Platform;

namespace ViewModels.SetupSteps
{
    public class DriverSetupWarningNoteViewModel : StepViewModelBase, ISetupStepViewModel
    {
        private const string _dataTemplate = "DriverSetupWarningNoteDataTemplate";

        private readonly IWizardRouter _router;
        private readonly IConfig _setupConfig;
        private readonly ISetupModel _setupModel;

        public DriverSetupWarningNoteViewModel(IWizardRouter router, IConfig setupConfig, ISetupModel setupModel)
        {
            _router = router;
            _setupConfig = setupConfig;
            _setupModel = setupModel;

            NextCommand = new RelayCommand(Next);
            BackCommand = new RelayCommand(Back);
            CancelCommand = new RelayCommand(_router.Close);
        }

        public string DataTemplate => _dataTemplate;

        public ICommand NextCommand { get; }

        public ICommand BackCommand { get; }

        public ICommand CancelCommand { get; }

        private void Back()
        {
            _router.MoveToStep(_router.LicenseStepViewModel);
        }

        private async void Next()
        {
            // Each router property access creates a new instance, so arriving at component
            // selection always resets its checkboxes to their initial values.
            _router.MoveToStep(_router.ComponentSelectionViewModel);
        }
    }
}
