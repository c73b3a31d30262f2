/*
 * Builds the switch view model for one RAID volume entity.
 */
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IRaidVmFactory
    {
        IRaidSwitchViewModel GetRaidSwitchViewModel(IRaidEntity raidVolumeEntity);
    }
}
