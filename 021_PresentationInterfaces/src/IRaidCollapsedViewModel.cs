/*
 * Collapsed summary of a RAID volume: its view model and migration progress.
 */
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IRaidCollapsedViewModel : INotifyPropertyChanged
    {
        IRaidViewModel RaidVolumeVm { get; }
        int MigrationProgress { get; }
    }
}
