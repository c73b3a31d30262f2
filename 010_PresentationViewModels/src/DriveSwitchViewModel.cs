/*
 * Pairs a drive's features view model with its collapsed info view model so a view can show
 * either. Both are required at construction and cannot be replaced afterwards, so the pairing
 * stays fixed for the object's life.
 */
using System;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class DriveSwitchViewModel : NotifyPropertyChanged, IDriveSwitchViewModel
    {
        public DriveSwitchViewModel(IDriveFeaturesViewModel driveFeaturesViewModel, IDriveInfoCollapsedViewModel driveInfoCollapsedViewModel)
        {
            ArgumentNullException.ThrowIfNull(driveFeaturesViewModel);
            ArgumentNullException.ThrowIfNull(driveInfoCollapsedViewModel);

            DriveFeaturesViewModel = driveFeaturesViewModel;
            DriveInfoCollapsedViewModel = driveInfoCollapsedViewModel;
        }

        public IDriveFeaturesViewModel DriveFeaturesViewModel { get; }
        public IDriveInfoCollapsedViewModel DriveInfoCollapsedViewModel { get; }
    }
}
