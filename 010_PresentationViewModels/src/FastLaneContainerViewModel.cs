/*
 * Holds a fast lane view model together with its customize view model and exposes both read-only.
 */
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class FastLaneContainerViewModel : NotifyPropertyChanged, IFastLaneContainerViewModel
    {
        IFastLaneViewModel _fastLaneViewModel;
        ICustomizeFastLaneViewModel _customizeFastLaneViewModel;

        public FastLaneContainerViewModel(IFastLaneViewModel fastLaneViewModel, IExclusiveFeatureViewModel customizeFastLaneVm)
        {
            _fastLaneViewModel = fastLaneViewModel;
            // The cast throws if the given view model does not implement
            // ICustomizeFastLaneViewModel; a null value passes through.
            _customizeFastLaneViewModel = (ICustomizeFastLaneViewModel)customizeFastLaneVm;
        }
        public IFastLaneViewModel FastLaneViewModel => _fastLaneViewModel;

        public ICustomizeFastLaneViewModel CustomizeFastLaneViewModel => _customizeFastLaneViewModel;
    }
}
