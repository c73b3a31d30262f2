/*
 * Driver update view model: a nullable provider type for a new driver, the IsLanberoDriver flag,
 * update and visual states, a restart popup flag, and commands to go back after failure or reboot
 * now or later.
 */
using System.Windows.Input;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IDriverUpdateViewModel : IExclusiveFeatureViewModel
    {
        ProviderType? NewDriverProvider { get; }
        bool IsLanberoDriver { get; }
        DriverUpdateStatus DriverStatus { get; }
        DriverUpdateVisualStatus VisualStatus { get; }
        bool ShowRestartPopup { get; }
        ICommand BackToStartViewAfterFailCommand { get; }
        ICommand RebootCommand { get; }
        ICommand RebootLaterCommand { get; }
    }
}
