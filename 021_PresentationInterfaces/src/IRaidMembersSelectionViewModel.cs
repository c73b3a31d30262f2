/*
 * Page for picking member drives for SelectedRaidType: every candidate is in Members, the chosen
 * ones in SelectedMembers, with Next and Back commands.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IRaidMembersSelectionViewModel : IPageable, INotifyPropertyChanged
    {
        IEnumerable<ISelectableRaidMemberViewModel> SelectedMembers { get; }
        List<ISelectableRaidMemberViewModel> Members { get; }
        ICommand NextCommand { get; }
        ICommand BackCommand { get; }
        RaidType SelectedRaidType { get; }
    }
}
