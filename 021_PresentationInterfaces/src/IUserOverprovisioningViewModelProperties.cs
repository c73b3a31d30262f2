/*
 * Over-provisioning view state: a nullable visual status, pie chart shares, gigabyte figures, a
 * settable selected area, and UpdateVisualStatus, which is told whether another feature is
 * running.
 */
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IUserOverprovisioningViewModelProperties : INotifyPropertyChanged
    {
        UserOverProvisioningVisualStatus? VisualStatus { get; set; }
        double PieChartFreeSpace { get; }
        double PieChartOverprovisionedArea { get; }
        double PieChartRestrictedSpace { get; }
        double FreeSpaceGB { get; }
        double RestrictedSpaceGB { get; }
        double SelectedUopAreaGB { get; set; }
        double MaxSizeGB { get; }
        void UpdateVisualStatus(bool isOtherFeatureRunning);
    }
}
