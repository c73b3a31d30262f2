/*
 * Step that Welcome's Next and License's Back route to when the OS is unsupported. From here the
 * user can go on to the license step or back to welcome, and Cancel closes the wizard. It copies
 * OS and device support from the platform configuration once, at construction.
 */
using System.Windows;
using System.Windows.Input;
using Interfaces.ViewModels;
using SetupCore.Interfaces.Platform;
using ViewModels.Base;


namespace ViewModels.SetupSteps
{
    public class UnsupportedProductDetectionViewModel : StepViewModelBase, ISetupStepViewModel
    {
        private const string _dataTemplate = "UnsupportedProductDetectionDataTemplate";
        private readonly IWizardRouter _router;
        private readonly IPlatformConfiguration _platformConfiguration;

        public UnsupportedProductDetectionViewModel(IWizardRouter router, IPlatformConfiguration platformConfiguration)
        {
            _router = router;
            _platformConfiguration = platformConfiguration;

            NextCommand = new RelayCommand(Next);
            BackCommand = new RelayCommand(Back);
            CancelCommand = new RelayCommand(_router.Close);

            // These are get-only properties without change notification, so a later change in the
            // configuration is not reflected here.
            IsOsSupported = _platformConfiguration.IsOsSupported;
            IsPlatformSupported = _platformConfiguration.CompatibleDeviceFound;
        }

        public string DataTemplate => _dataTemplate;
        public bool IsOsSupported { get; }
        public bool IsPlatformSupported { get; }
        public ICommand NextCommand { get; }

        public ICommand BackCommand { get; }

        public ICommand CancelCommand { get; }

        private void Next()
        {
            _router.MoveToStep(_router.LicenseStepViewModel);
        }

        private void Back()
        {
            _router.MoveToStep(_router.WelcomeViewModel);
        }
    }
}
