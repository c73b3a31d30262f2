/*
 * Clear write cache feature: a runnable, exclusive feature with its own visual status.
 */
namespace Presentation.Interfaces
{
    public interface IClearWriteCacheViewModel : IFeatureRunnerViewModelBase, IExclusiveFeatureViewModel
    {
        ClearWriteCacheVisualStatus VisualStatus { get; }
    }
}
