/*
 * Adapts an injected delegate to the RAID factory interface. Create passes the RAID data and its
 * member devices straight through and returns whatever the delegate builds.
 */
using Domain.Interfaces;

namespace Domain.UseCases
{
    public class RaidEntityFactory : IRaidEntityFactory
    {
        private Func<IRaidDto, IEnumerable<IStorageDeviceEntity>, IRaidEntity> _raidVolumeFactory;

        public RaidEntityFactory(Func<IRaidDto, IEnumerable<IStorageDeviceEntity>, IRaidEntity> raidVolumeFactory)
        {
            _raidVolumeFactory = raidVolumeFactory;
        }

        public IRaidEntity Create(IRaidDto raidDto, IEnumerable<IStorageDeviceEntity> members)
        {
            return this._raidVolumeFactory(raidDto, members);
        }
    }
}
