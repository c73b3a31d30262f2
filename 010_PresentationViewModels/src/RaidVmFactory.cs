/*
 * Builds RAID view models from injected delegates. A switch view model is built by first creating
 * a raid view model for the entity and then passing both it and the entity to the switch delegate.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;

public class RaidVmFactory : IRaidVmFactory
{
    private Func<IRaidEntity, IRaidViewModel> _raidVmCreator;
    private Func<IRaidViewModel, IRaidEntity, IRaidSwitchViewModel> _raidSwitchVmCreator;

    public RaidVmFactory(
        Func<IRaidEntity, IRaidViewModel> raidVmCreator, 
        Func<IRaidViewModel, IRaidEntity, IRaidSwitchViewModel> raidSwitchVmCreator)
    {
        ArgumentNullException.ThrowIfNull(nameof(raidVmCreator));
        ArgumentNullException.ThrowIfNull(nameof(_raidSwitchVmCreator));
        _raidVmCreator = raidVmCreator;
        _raidSwitchVmCreator = raidSwitchVmCreator;
    }

    public IRaidViewModel GetRaidViewModel(IRaidEntity raidVolumeEntity)
    {
        return _raidVmCreator(raidVolumeEntity);
    }

    public IRaidSwitchViewModel GetRaidSwitchViewModel(IRaidEntity raidVolumeEntity) 
    {
        // A raid view model is requested from the delegate on every call rather than reused from
        // an earlier GetRaidViewModel call.
        return _raidSwitchVmCreator(GetRaidViewModel(raidVolumeEntity), raidVolumeEntity);
    }
}
