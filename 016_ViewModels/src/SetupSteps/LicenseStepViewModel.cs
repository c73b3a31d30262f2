/*
 * Backs the license step: it shows the licence text from the loader and gates Next on acceptance.
 * Setting IsLicenseAccepted drives IsNextEnabled, and that setter raises CanExecuteChanged on
 * NextCommand so the bound button re-evaluates. Back goes to the unsupported-product step when the
 * OS is unsupported, otherwise to the welcome step.
 */
using System.Windows;
using System.Windows.Input;
using Interfaces;
using Interfaces.ViewModels;
using SetupCore.Interfaces.Platform;
using ViewModels.Base;

namespace ViewModels.SetupSteps
{
    public class LicenseStepViewModel : StepViewModelBase, ISetupStepViewModel
    {
        private const string _dataTemplate = "LicenseViewDataTemplate";
        /// <summary>
        /// Nullable to match a bool? binding. Only true counts as accepted, so null and false both
        /// keep Next disabled.
        /// </summary>
        private bool? _isLicenseAccepted = false;
        private bool _isNextEnabled;
        private readonly IWizardRouter _router;
        private readonly IPlatformConfiguration _platformConfiguration;

        public LicenseStepViewModel(ILicenseLoader licenseLoader, IPlatformConfiguration platformConfiguration, IWizardRouter router)
        {
            LicenseContent = licenseLoader.LicenseContent;
            _router = router;
            _platformConfiguration = platformConfiguration;
            NextCommand = new RelayCommand(Next, () => IsNextEnabled);
            BackCommand = new RelayCommand(Back);
            CancelCommand = new RelayCommand(_router.Close);
        }

        public string DataTemplate => _dataTemplate;

        public string LicenseContent { get; }

        public bool IsNextEnabled
        {
            get => _isNextEnabled;

            set
            {
                if (_isNextEnabled != value)
                {
                    _isNextEnabled = value;
                    // The cast relies on NextCommand being built as a RelayCommand in the
                    // constructor. Refreshing makes the Next button re-read its can-execute
                    // predicate.
                    OnPropertyChanged();
                    ((RelayCommand)NextCommand).RefreshCanExecute();
                }
            }
        }

        public bool? IsLicenseAccepted
        {
            get => _isLicenseAccepted;

            set
            {
                if (_isLicenseAccepted != value)
                {
                    _isLicenseAccepted = value;
                    // Unticking, for example, sets false, which turns IsNextEnabled off.
                    IsNextEnabled = _isLicenseAccepted == true;
                    OnPropertyChanged();
                }
            }
        }

        public ICommand CancelCommand { get; }

        public ICommand NextCommand { get; }

        public ICommand BackCommand { get; }

        private void Next()
        {
            _router.MoveToStep(_router.ComponentSelectionViewModel);
        }

        private void Back()
        {
            // This matches the welcome step's forward routing, so Back returns through the
            // unsupported-product page whenever Next from welcome would have gone there.
            if (!_platformConfiguration.IsOsSupported)
            {
                _router.MoveToStep(_router.UnsupportedProductDetectionViewModel);
                return;
            }
            _router.MoveToStep(_router.WelcomeViewModel);
        }
    }
}
