/*
 * Standard FastLane view model: async Enable and Disable return success flags, while the nullable
 * visual status, progress flag, restart popup flag and reboot commands drive the view.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace Presentation.Interfaces
{
    public interface IFastLaneViewModel : IExclusiveFeatureViewModel
    {
        ICommand RebootCommand { get; }
        ICommand RebootLaterCommand { get; }
        FastLaneVisualStatus? FastLaneVisualStatus { get; }
        uint DeviceNumber { get; }
        bool InProgress { get; }
        bool ShowRestartPopup { get; }
        Task<bool> Enable();
        Task<bool> Disable();
    }
}
