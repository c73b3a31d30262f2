/*
 * Read-only view of one RAID volume. Values are read from the entity once, in the constructor, and
 * sizes are converted with BytesToGb. VisualStatus is derived on its first read by casting the
 * entity's status.
 */
using Domain.Interfaces;
using Domain.Utils;
using Presentation.Interfaces;

namespace Presentation.ViewModels;

public class RaidViewModel : NotifyPropertyChanged, IRaidViewModel
{
    private IRaidEntity _raidEntity;
    private Lazy<RaidVisualStatus> _lazyVisualStatus;

    public RaidViewModel(IRaidEntity raidVolumeEntity)
    {
        ArgumentNullException.ThrowIfNull(raidVolumeEntity, nameof(raidVolumeEntity));

        _raidEntity = raidVolumeEntity;
        SizeGb = raidVolumeEntity.Size.BytesToGb();
        RaidId = _raidEntity.RaidId;
        Members = _raidEntity.Members;
        VolumeName = _raidEntity.Name;
        Health = _raidEntity.Health;
        StripeSize = _raidEntity.StripeSize;
        Status = _raidEntity.Status;
        _lazyVisualStatus = new Lazy<RaidVisualStatus>(() => SetVisualStatus());
        Type = raidVolumeEntity.Type;
        // True when at least one member is the OS drive; an empty member list gives false.
        IsSystemVolume = Members.Any(x => x.IsOsDrive) ? true : false;
        UsedSizeGb = raidVolumeEntity.UsedSize.BytesToGb();
    }

    public RaidType Type { get; }

    public double SizeGb { get; }

    public Guid RaidId { get; }

    public string VolumeName { get; }

    public IEnumerable<IStorageDeviceEntity> Members { get; }

    public RaidVisualStatus VisualStatus => _lazyVisualStatus.Value;

    public int Health { get; }

    public RaidStripSize StripeSize { get; }

    public bool IsSystemVolume { get; }

    public double UsedSizeGb { get; }

    public RaidStatus Status { get; }

    private RaidVisualStatus SetVisualStatus()
    {
        // The enum cast maps by underlying number, so each RaidStatus value becomes the
        // RaidVisualStatus that has the same numeric value.
        var status = (RaidVisualStatus)_raidEntity.Status;
        OnPropertyChanged(nameof(VisualStatus));
        return status;
    }
}
