/*
 * Groups the view model of one RAID volume with its delete and rename view models so that a
 * features panel can bind to all three. Each can be replaced later, and each setter raises a
 * change notification every time, even when given the same instance.
 */
using Presentation.Interfaces;

namespace Presentation.ViewModels;

public class RaidFeaturesViewModel : NotifyPropertyChanged, IRaidFeaturesViewModel
{
    private IRaidViewModel _raidVolumeVm;
    private IRaidDeleteViewModel _raidVolumeDeleteVm;
    private IRaidRenameViewModel _raidVolumeRenameVm;

    public RaidFeaturesViewModel(
        IRaidViewModel raidVolumeVm,
        IRaidDeleteViewModel deleteVolumeVm,
        IRaidRenameViewModel renameVolumeVm)
    {
        // No null checks are made here, so a null child is passed straight through to the
        // bindings.
        _raidVolumeVm = raidVolumeVm;
        _raidVolumeDeleteVm = deleteVolumeVm;
        _raidVolumeRenameVm = renameVolumeVm;
    }

    public IRaidViewModel RaidVm
    {
        get => _raidVolumeVm;
        set
        {
            _raidVolumeVm = value;
            OnPropertyChanged(nameof(RaidVm));
        }
    }

    public IRaidDeleteViewModel RaidDeleteVm
    {
        get => _raidVolumeDeleteVm;
        set
        {
            _raidVolumeDeleteVm = value;
            OnPropertyChanged(nameof(RaidDeleteVm));
        }
    }

    public IRaidRenameViewModel RaidRenameVm
    {
        get => _raidVolumeRenameVm;
        set
        {
            _raidVolumeRenameVm = value;
            OnPropertyChanged(nameof(RaidRenameVm));
        }
    }
}
