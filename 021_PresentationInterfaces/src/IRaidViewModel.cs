/*
 * One RAID volume with change notifications: its Guid id, type and name, the member drives, its
 * RaidStatus, RaidVisualStatus and int health, and its used size in gigabytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IRaidViewModel : INotifyPropertyChanged
    {
        RaidType Type { get; }
        Guid RaidId { get; }
        string VolumeName { get; }
        IEnumerable<IStorageDeviceEntity> Members { get; }
        RaidVisualStatus VisualStatus { get; }
        int Health { get; }
        double UsedSizeGb { get; }
        RaidStatus Status { get; }
    }
}
