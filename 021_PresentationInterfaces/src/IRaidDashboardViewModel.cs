/*
 * RAID dashboard: an observable list of volume switch view models, an optional selected RAID id
 * and a CreateButtonClicked event.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IRaidDashboardViewModel : INotifyPropertyChanged
    {
        ObservableCollection<IRaidSwitchViewModel> RaidSwitchViewModels { get; }
        event EventHandler CreateButtonClicked;
        Guid? SelectedRaidId { get; set; }
    }
}
