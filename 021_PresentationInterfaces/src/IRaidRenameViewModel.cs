/*
 * Rename view model for one RAID volume: settable name, string id.
 */
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IRaidRenameViewModel : INotifyPropertyChanged
    {
        string VolumeName { get; set; }
        string RaidId { get; }
    }
}
