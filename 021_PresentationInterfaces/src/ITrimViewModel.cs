/*
 * Trim feature view model that adds a TrimVisualStatus.
 */
namespace Presentation.Interfaces
{
    public interface ITrimViewModel : IFeatureRunnerViewModelBase, IExclusiveFeatureViewModel
    {
        TrimVisualStatus VisualStatus { get; }
    }
}
