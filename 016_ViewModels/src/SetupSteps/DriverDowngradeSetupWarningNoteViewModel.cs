/*
 * Shows a warning before going on with a driver that the INF does not support. Component selection
 * and telemetry's Back lead here when such a drive exists and the driver is selected. Next
 * continues to the telemetry step and Back returns to component selection, each through a fresh
 * view model from the router; Cancel closes through the router.
 */
using Interfaces;
using Interfaces.Config;
using Interfaces.ViewModels;
using System.Windows.Input;
using ViewModels.Base;


namespace ViewModels.SetupSteps
{
    public class DriverDowngradeSetupWarningNoteViewModel :StepViewModelBase , ISetupStepViewModel
    {
        private const string _dataTemplate = "DriverDowngradeSetupWarningNoteDataTemplate";

        private readonly IWizardRouter _router;
        private readonly IConfig _setupConfig;
        private readonly ISetupModel _setupModel;

        public DriverDowngradeSetupWarningNoteViewModel(IWizardRouter router, IConfig setupConfig, ISetupModel setupModel)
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
            // The router builds a new component selection instance, so its checkboxes start again
            // from their initial values.
            _router.MoveToStep(_router.ComponentSelectionViewModel);
        }

        private async void Next()
        {
            _router.MoveToStep(_router.TelemetryViewModel);
        }
    }
}
