/*
 * Main view model that switches step view models, notifies property changes, and toggles a loading
 * panel.
 */
using System.ComponentModel;

namespace Interfaces.ViewModels
{
    public interface IMainViewModel : IStepsSwitcher<ISetupStepViewModel>, INotifyPropertyChanged
    {
        bool IsLoadingPanelOpened { get; set; }
    }
}
