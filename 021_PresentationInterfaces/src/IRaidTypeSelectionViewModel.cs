/*
 * Page for choosing a RAID type from RaidTypes into the settable SelectedRaidType, with theme and
 * image path for the view, a Next command, its own page context switcher and ClearCreationData.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IRaidTypeSelectionViewModel : IPageable, INotifyPropertyChanged
    {
        List<IRaidTypeViewModel> RaidTypes { get; }
        IRaidTypeViewModel SelectedRaidType { get; set; }
        ThemeSetting Theme { get; set; }
        string ImagePath { get; }
        ICommand NextCommand { get; }
        IContextSwitcher PageContextSwitcher { get; }
        void ClearCreationData();
    }
}
