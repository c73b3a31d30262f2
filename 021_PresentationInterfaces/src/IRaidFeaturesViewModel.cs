/*
 * Groups a RAID volume's view model with its delete and rename view models.
 */
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IRaidFeaturesViewModel : INotifyPropertyChanged
    {
        IRaidViewModel RaidVm { get; }
        IRaidDeleteViewModel RaidDeleteVm { get; }
        IRaidRenameViewModel RaidRenameVm { get; }
    }
}
