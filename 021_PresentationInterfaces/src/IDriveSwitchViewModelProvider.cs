/*
 * Builds a drive switch entry from a feature page and a drive view model.
 */
namespace Presentation.Interfaces
{
    public interface IDriveSwitchViewModelProvider
    {
        IDriveSwitchViewModel GetDriveSwitchViewModel(IDriveFeaturesViewModel driveFeaturesViewModel, IDriveViewModel storageDeviceViewModel);
    }
}
