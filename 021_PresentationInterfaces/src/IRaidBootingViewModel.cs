/*
 * RAID boot setting view: an enabled flag, a RaidBootVisualStatus and a reboot command.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace Presentation.Interfaces
{
    public interface IRaidBootingViewModel : INotifyPropertyChanged
    {
        bool IsEnabled { get; }
        RaidBootVisualStatus VisualStatus { get; }
        ICommand RebootCommand { get; }
    }
}
