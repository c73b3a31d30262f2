/*
 * Shows the telemetry notice and starts setup once the user accepts it. Next is enabled only while
 * the accept box is exactly true, so an unchecked or indeterminate box blocks it. Next switches to
 * the progress step, runs setup with the current config and lets the router pick the finish,
 * warnings or failure step from the result. After that it sets SetupMode to ClientAppInstallation
 * and runs setup a second time; that result is awaited but not routed. Back repeats the
 * unsupported-drive check from component selection, using the driver choice that step saved into
 * the config.
 */
using Interfaces;
using Interfaces.Config;
using Interfaces.Repositories;
using Interfaces.ViewModels;
using SetupCore.Interfaces.Inf;
using System.Threading.Tasks;
using System.Windows.Input;
using ViewModels.Base;

namespace ViewModels.SetupSteps
{
    public class TelemetryViewModel : StepViewModelBase, ISetupStepViewModel
    {
        private const string _dataTemplate = "TelemetryDataTemplate";
        private bool _isNextEnabled = false;

        private readonly IConfig _config;
        private readonly IWizardRouter _router;
        private readonly ISetupModel _setupModel;
        private readonly IInfRepository _infRepository;
        private readonly IInfChecker _infChecker;

        public TelemetryViewModel(ISetupModel setupModel, IConfig config, IWizardRouter router, ITelemetryLicenseLoader licenseLoader, IInfRepository infRepository, IInfChecker infChecker)
        {
            _config = config;
            _setupModel = setupModel;
            _router = router;
            TelemetryLicenseContent = licenseLoader.TelemetryLicenseContent;
            _infRepository = infRepository;
            _infChecker =infChecker;

            NextCommand = new RelayCommand(Next, () => IsNextEnabled);
            BackCommand = new RelayCommand(Back);
            CancelCommand = new RelayCommand(_router.Close);
        }

        public string DataTemplate => _dataTemplate;

        public string TelemetryLicenseContent { get; }

        public bool IsNextEnabled
        {
            get => _isNextEnabled;
            set
            {
                if (_isNextEnabled != value)
                {
                    _isNextEnabled = value;
                    OnPropertyChanged(nameof(IsNextEnabled));
                    ((RelayCommand)NextCommand).RefreshCanExecute();
                }
            }
        }

        private bool? _isAcceptTheNoticeChecked = false;

        public bool? IsAcceptTheNoticeChecked
        {
            get => _isAcceptTheNoticeChecked;
            set
            {
                if (_isAcceptTheNoticeChecked != value)
                {
                    _isAcceptTheNoticeChecked = value;
                    IsNextEnabled = _isAcceptTheNoticeChecked == true;
                    OnPropertyChanged(nameof(IsAcceptTheNoticeChecked));
                }
            }
        }

        public ICommand CancelCommand { get; }

        public ICommand NextCommand { get; }

        public ICommand BackCommand { get; }

        private async void Next()
        {
            _router.MoveToStep(_router.ProgressViewModel);
            await _router.AfterSetup(_setupModel.RunSetup(_config));
            // This runs only after AfterSetup has finished routing the first result, so by then
            // the view is already on a finish, warnings or failure step.
            _config.SetupMode = SetupMode.ClientAppInstallation;

            await _setupModel.RunSetup(_config);
        }

        private async void Back()
        {
            // DriverCheckboxChecked holds the last value the component selection step read from
            // its driver checkbox, so this mirrors the route that step's Next took.
            if (await UnsupportedByInfLanberoDriveExists() && _config.DriverCheckboxChecked)
            {
                _router.MoveToStep(_router.DriverDowngradeSetupWarningNoteViewModel);
            }
            else
            {
                _router.MoveToStep(_router.ComponentSelectionViewModel);
            }
        }

        public  async Task<bool> UnsupportedByInfLanberoDriveExists() =>
                await _infChecker.UnsupportedByInfLanberoDriveExists(_infRepository.NvmeMpDocument);
    }
}
