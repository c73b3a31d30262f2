/*
 * Shows the kit version passed in and the toolkit version from the app repository. It also flags
 * whether the platform reports an upgrade or a downgrade. Next goes to the license step on a
 * supported OS and to the unsupported-product step otherwise, and Cancel closes the wizard.
 */
using System.Windows.Input;
using Interfaces.Repositories;
using Interfaces.ViewModels;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Platform;
using ViewModels.Base;

namespace ViewModels.SetupSteps
{
    public class WelcomeStepViewModel : StepViewModelBase, ISetupStepViewModel
    {
        private readonly IWizardRouter _router;
        private readonly IPlatformConfiguration _platformConfiguration;
        private readonly IAppRepository _appRepository;

        public string DataTemplate => "WelcomeViewDataTemplate";

        public ICommand CancelCommand { get; }

        public ICommand NextCommand { get; }

        public string KitVersion { get; }

        public string ToolKitVersion { get; }

        public bool IsDowngrade { get; }

        public bool IsUpgrade { get; }

        public WelcomeStepViewModel(string kitVersion, IAppRepository appRepository, IWizardRouter router, IPlatformConfiguration platformConfiguration)
        {
            _router = router;
            _platformConfiguration = platformConfiguration;
            CancelCommand = new RelayCommand(router.Close);
            NextCommand = new RelayCommand(Next);
            KitVersion = kitVersion;
            _appRepository = appRepository;
            ToolKitVersion = _appRepository.AppPackage.AppVersion;
            // Both flags stay false for any other VersionChange value. At most one can be true,
            // since both compare the same value against different members.
            IsDowngrade = _platformConfiguration.VersionChange == VersionChange.Downgrade;
            IsUpgrade = _platformConfiguration.VersionChange == VersionChange.Upgrade;
        }

        private void Next()
        {
            // The license step's Back makes the same check, so both directions take the same
            // route.
            if (!_platformConfiguration.IsOsSupported)
            {
                _router.MoveToStep(_router.UnsupportedProductDetectionViewModel);
                return;
            }
            _router.MoveToStep(_router.LicenseStepViewModel);
        }
    }
}
