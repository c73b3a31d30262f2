/*
 * RAID area: an IsUpdating flag plus the dashboard, booting, type selection and unsupported view
 * models it holds.
 */
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IRaidContainerViewModel : INotifyPropertyChanged
    {
        bool IsUpdating { get; }
        IRaidDashboardViewModel RaidDashboardVm { get; }
        IRaidBootingViewModel RaidBootingVm { get; }
        IRaidTypeSelectionViewModel RaidTypeSelectionVm { get; }
        IRaidUnsupportedViewModel RaidUnsupportedVM { get; }
    }
}
