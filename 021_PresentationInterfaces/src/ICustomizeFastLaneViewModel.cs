/*
 * Customized FastLane view model: loads and lists pinned hints, turns the feature on or off, and
 * adds or removes hints. Each async call returns a success flag, and the hint changes also return
 * an outcome view model.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Presentation.Interfaces
{
    public interface ICustomizeFastLaneViewModel : IExclusiveFeatureViewModel
    {
        bool IsDataLoading { get; }
        CustomizeFastLaneVisualStatus VisualStatus { get; }
        bool IsSupported { get; }
        ObservableCollection<IHintViewModel> Hints { get; }
        IHintsOutcomeViewModel OutcomeViewModel { get; }
        Task<bool> PopulateHints();
        Task<bool> EnableAsync();
        Task<bool> DisableAsync();
        Task<(bool, IHintsOutcomeViewModel)> AddHintsAsync(IEnumerable<string> hintsToAdd);
        Task<(bool, IHintsOutcomeViewModel)> RemoveHintsAsync();
        bool ValidatePaths(IEnumerable<string> paths);
        string GetFirstPartitionPath();
    }
}
