/*
 * Secure erase feature view model, adding an OS-drive flag and its visual status.
 */
namespace Presentation.Interfaces
{
    public interface ISecureEraseViewModel : IFeatureRunnerViewModelBase, IExclusiveFeatureViewModel
    {
        bool IsOsDrive { get; }
        SecureEraseVisualStatus VisualStatus { get; }
    }
}
