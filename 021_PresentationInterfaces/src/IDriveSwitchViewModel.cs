/*
 * One entry of the drive switcher, pairing a drive's feature page with its collapsed summary.
 */
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IDriveSwitchViewModel : INotifyPropertyChanged
    {
        IDriveFeaturesViewModel DriveFeaturesViewModel { get; }
        IDriveInfoCollapsedViewModel DriveInfoCollapsedViewModel { get; }
    }
}
