/*
 * Page for naming a RAID volume: member list, settable VolumeName, read-only maximum size, and
 * Next and Back commands.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace Presentation.Interfaces
{
    public interface IRaidConfigurationViewModel : IPageable, INotifyPropertyChanged
    {
        List<ISelectableRaidMemberViewModel> Members { get; }
        string VolumeName { get; set; }
        double VolumeMaxSize { get; }
        ICommand NextCommand { get; }
        ICommand BackCommand { get; }
    }
}
