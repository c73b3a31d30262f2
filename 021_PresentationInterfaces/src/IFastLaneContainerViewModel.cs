/*
 * Pairs a drive's standard FastLane view model with its customized FastLane view model.
 */
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IFastLaneContainerViewModel : INotifyPropertyChanged
    {
        IFastLaneViewModel FastLaneViewModel { get; }
        ICustomizeFastLaneViewModel CustomizeFastLaneViewModel { get; }
    }
}
