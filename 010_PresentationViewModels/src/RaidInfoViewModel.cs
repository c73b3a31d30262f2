/*
 * Builds a display name from the volume's id, as "Volume_" followed by the id text; the name can
 * still be set afterwards.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;

public class RaidInfoViewModel : IRaidInfoViewModel
{
    private IRaidEntity _raidVolumeEntity;

    public RaidInfoViewModel(IRaidEntity raidVolumeEntity)
    {
        _raidVolumeEntity = raidVolumeEntity;
        VolumeName = "Volume_" + _raidVolumeEntity.RaidId.ToString();
    }

    public string VolumeName { get; set; }
}
