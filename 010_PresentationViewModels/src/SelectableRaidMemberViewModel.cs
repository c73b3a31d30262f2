/*
 * Presents one storage drive as a RAID member candidate, copying its number, model, OS-drive flag,
 * NVMe flag and sizes once at construction. IsAvailable and IsSelected raise change notices only
 * on a real change. A changed IsSelected also raises RaidMemberSelectionChanged with this drive's
 * id, which the member selection page listens to in order to recompute its state.
 */
namespace Presentation.ViewModels;

using System;
using Domain.Interfaces;
using Presentation.Interfaces;

public class SelectableRaidMemberViewModel : NotifyPropertyChanged, ISelectableRaidMemberViewModel
{
    private bool _isAvailable;
    private bool _isSelected;

    public event EventHandler<uint> RaidMemberSelectionChanged;

    public SelectableRaidMemberViewModel(IStorageDeviceEntity drive)
    {
        this.DriveId = drive.DeviceNumber;
        this.DriveModelName = drive.ProductName;
        this.IsSystem = drive.IsOsDrive;
        this.IsNvme = drive.IsNVMe;
        // Both sizes are copied from the entity's Gb properties, so they are in the unit the
        // entity reports.
        this.UsedSpace = drive.UsedSpaceGb;
        this.TotalCapacity = drive.TotalCapacityGb;
    }

    public uint DriveId { get; }

    public string DriveModelName { get; }

    public bool IsSystem { get; }

    public bool IsNvme { get; }

    public bool IsAvailable
    {
        get
        {
            return _isAvailable;
        }

        set
        {
            if (_isAvailable != value)
            {
                _isAvailable = value;
                OnPropertyChanged(nameof(this.IsAvailable));
            }
        }
    }

    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }

        set
        {
            if (_isSelected != value)
            {
                _isSelected = value;
                OnPropertyChanged(nameof(this.IsSelected));
                // This is raised after the property notice, so listeners see the new IsSelected
                // value when they recompute.
                this.RaiseRaidMemberSelectionChangedEvent(this.DriveId);
            }
        }
    }

    public double UsedSpace { get; }

    public double TotalCapacity { get; }

    public void RaiseRaidMemberSelectionChangedEvent(uint selectedDriveId) => RaidMemberSelectionChanged?.Invoke(this, selectedDriveId);
}
