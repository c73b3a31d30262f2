/*
 * Visual status of the main view model, from not supported to manual update required.
 */
namespace Presentation.Interfaces
{
    public enum MainViewModelVisualStatus
    {
        NotSupported,
        UpToDate,
        UpdateAvailable,
        RecommendedUpdateAvailable,
        ManualUpdateRequired
    }
}
