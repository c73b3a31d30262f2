/*
 * Assembles a drive switch view model in two steps. The drive view model is first turned into a
 * collapsed-info view model by one creator delegate. That result then goes, together with the
 * features view model, into the second creator delegate.
 */
using System;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class DriveSwitchViewModelProvider : IDriveSwitchViewModelProvider
    {
        private Func<IDriveViewModel, IDriveInfoCollapsedViewModel> _driveInfoCollapsedVmCreator;
        private Func<IDriveFeaturesViewModel, IDriveInfoCollapsedViewModel, IDriveSwitchViewModel> _driveSwitchVmCreator;

        public DriveSwitchViewModelProvider(Func<IDriveViewModel, IDriveInfoCollapsedViewModel> driveCollapsedVmCreator,
                                            Func<IDriveFeaturesViewModel, IDriveInfoCollapsedViewModel, IDriveSwitchViewModel> driveSwitchVmCreator)
        {
            ArgumentNullException.ThrowIfNull(driveCollapsedVmCreator);
            ArgumentNullException.ThrowIfNull(driveSwitchVmCreator);

            _driveInfoCollapsedVmCreator = driveCollapsedVmCreator;
            _driveSwitchVmCreator = driveSwitchVmCreator;
        }

        public IDriveSwitchViewModel GetDriveSwitchViewModel(IDriveFeaturesViewModel driveFeaturesViewModel, IDriveViewModel storageDeviceViewModel)
        {
            // Neither argument is null-checked here; both are passed straight to the delegates.
            return _driveSwitchVmCreator.Invoke(driveFeaturesViewModel, _driveInfoCollapsedVmCreator.Invoke(storageDeviceViewModel));
        }
    }
}
