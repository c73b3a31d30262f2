/*
 * Lets the user choose between installing the UI, the driver, or both, and turns that choice into
 * the config's SetupMode before moving on. Next stays enabled while at least one box is checked.
 * The warning flags come from whether a compatible device was found and whether the driver box is
 * checked. Next then asks the INF checker whether a drive the INF does not support is present:
 * with the driver selected that leads to the downgrade warning step, otherwise straight to
 * telemetry. Reading IsDriverInstallationChecked also copies the value into the shared config,
 * which the telemetry step's Back relies on.
 */
using Interfaces;
using Interfaces.Config;
using Interfaces.Repositories;
using Interfaces.ViewModels;
using SetupCore.Interfaces.Inf;
using SetupCore.Interfaces.Platform;
using System.Threading.Tasks;
using System.Windows.Input;
using ViewModels.Base;


namespace ViewModels.SetupSteps
{
    public class ComponentSelectionViewModel : StepViewModelBase, ISetupStepViewModel
    {
        #region Constants

        private const string _dataTemplate = "ComponentSelectionDataTemplate";

        #endregion

        #region Fields

        private readonly IConfig _config;
        private readonly ISetupModel _setupModel;
        private readonly IWizardRouter _router;
        private readonly IPlatformConfiguration _platformConfiguration;
        private readonly IInfRepository _infRepository;
        private readonly IInfChecker _infChecker;


        /// <summary>
        /// Starts checked only when the platform reported a compatible device; the UI box always
        /// starts checked, so Next begins enabled.
        /// </summary>
        private bool _isDriverInstallationChecked;
        /// <summary>
        /// Captured once at construction and never changed afterwards, so the warnings compare the
        /// user's current choice against this fixed fact.
        /// </summary>
        private readonly bool _isLanberoDrivePresent;
        private bool _isUIInstallationChecked = true;


        private bool _isNextEnabled = true;

        #endregion

        #region Constructors

        public ComponentSelectionViewModel(ISetupModel setupModel, IPlatformConfiguration platformConfiguration, IConfig config, IWizardRouter router, IInfRepository infRepository, IInfChecker infChecker)
        {
            _config = config;
            _setupModel = setupModel;
            _router = router;
            _platformConfiguration = platformConfiguration;
            _infRepository = infRepository;
            _infChecker = infChecker;

            _isDriverInstallationChecked = _platformConfiguration.CompatibleDeviceFound;
            _isLanberoDrivePresent = _platformConfiguration.CompatibleDeviceFound;
            NextCommand = new RelayCommand(Next);
            BackCommand = new RelayCommand(Back);
            CancelCommand = new RelayCommand(_router.Close);
        }

        #endregion

        #region Properties

        public string DataTemplate => _dataTemplate;

        public bool IsNextEnabled
        {
            get { return _isNextEnabled; }
            set
            {
                if (_isNextEnabled != value)
                {
                    _isNextEnabled = value;
                    OnPropertyChanged(nameof(IsNextEnabled));
                }
            }
        }

        public bool IsUiInstallationChecked
        {
            get { return _isUIInstallationChecked; }
            set
            {
                if (_isUIInstallationChecked != value)
                {
                    _isUIInstallationChecked = value;
                    // Recomputed before the notifications so the view sees a consistent state; for
                    // example, unchecking the UI while the driver is unchecked gives false and
                    // disables Next.
                    IsNextEnabled = _isUIInstallationChecked || _isDriverInstallationChecked;
                    OnPropertyChanged(nameof(IsUiInstallationChecked));
                    OnPropertyChanged(nameof(ShowWarningsStackPanel));
                }
            }
        }

        public async Task<bool> UnsupportedByInfLanberoDriveExists() =>
                        await _infChecker.UnsupportedByInfLanberoDriveExists(_infRepository.NvmeMpDocument);

        /// <summary>
        /// True when the user asks for the driver although no compatible device was found.
        /// </summary>
        public bool ShowWarningDriverNotSelectedNotPresent => (!_isLanberoDrivePresent && IsDriverInstallationChecked);

        public bool ShowWarningDriverNotSelectedPresent => (_isLanberoDrivePresent && !IsDriverInstallationChecked);

        /// <summary>
        /// Example: with a device present, unchecking both boxes makes
        /// ShowWarningDriverNotSelectedPresent and this flag true, and Next is disabled at the same
        /// moment.
        /// </summary>
        public bool ShowWarningsStackPanel => (!IsUiInstallationChecked && ShowWarningDriverNotSelectedPresent);

        public bool IsDriverInstallationChecked
        {
            get
            {
                // A side effect in the getter: every read, including bindings and SelectSetupMode,
                // keeps the config's DriverCheckboxChecked in step with the field.
                _config.DriverCheckboxChecked = _isDriverInstallationChecked;
                return _isDriverInstallationChecked;
            }
            set
            {
                if (_isDriverInstallationChecked != value)
                {
                    _isDriverInstallationChecked = value;
                    IsNextEnabled = _isUIInstallationChecked || _isDriverInstallationChecked;
                    OnPropertyChanged(nameof(IsDriverInstallationChecked));
                    // The dependent flags have no setters, so their change must be raised here
                    // explicitly, or the view keeps showing stale warnings.
                    OnPropertyChanged(nameof(ShowWarningDriverNotSelectedNotPresent));
                    OnPropertyChanged(nameof(ShowWarningDriverNotSelectedPresent));
                    OnPropertyChanged(nameof(ShowWarningsStackPanel));
                }
            }
        }
        public ICommand NextCommand { get; private set; }

        public ICommand BackCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        #endregion

        #region Methods

        private void Back()
        {
             _router.MoveToStep(_router.LicenseStepViewModel);
        }

        private async void Next()
        {
            // The mode is written before the awaited INF check, so it is already in the config
            // whichever step comes next.
            _config.SetupMode = SelectSetupMode();
            // The INF check runs and is awaited even when the driver box is unchecked; the driver
            // condition only decides the route afterwards.
            if (await UnsupportedByInfLanberoDriveExists()&& IsDriverInstallationChecked)
            {
                _router.MoveToStep(_router.DriverDowngradeSetupWarningNoteViewModel);
            }
            else
            {
                _router.MoveToStep(_router.TelemetryViewModel);
            }
        }

        /// <summary>
        /// Both checked gives FullInstallation, the driver alone gives InstallDrivers, and anything else
        /// gives InstallApp. Next is disabled when nothing is checked, so InstallApp here means the UI
        /// alone.
        /// </summary>
        private SetupMode SelectSetupMode()
        {
            if (IsDriverInstallationChecked && IsUiInstallationChecked)
            {
                return SetupMode.FullInstallation;
            }
            if (IsDriverInstallationChecked)
            {
                return SetupMode.InstallDrivers;
            }
            return SetupMode.InstallApp;
        }
        #endregion
    }
}
