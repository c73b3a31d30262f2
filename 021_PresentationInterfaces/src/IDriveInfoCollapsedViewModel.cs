/*
 * Collapsed drive entry that exposes only the drive's view model.
 */
namespace Presentation.Interfaces
{
    public interface IDriveInfoCollapsedViewModel
    {
        IDriveViewModel StorageDeviceViewModel { get; }
    }
}
