/*
 * One drive offered as a RAID member, identified by DriveId: settable availability and selection,
 * read-only drive details and space figures, and a selection-changed event carrying a uint.
 */
using System;
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface ISelectableRaidMemberViewModel : INotifyPropertyChanged
    {
        event EventHandler<uint> RaidMemberSelectionChanged;
        uint DriveId { get; }
        string DriveModelName { get; }
        bool IsSystem { get; }
        bool IsNvme { get; }
        bool IsAvailable { get; set; }
        bool IsSelected { get; set; }
        double UsedSpace { get; }
        double TotalCapacity { get; }
    }
}
