/*
 * Builds a RAID entity from its DTO and the matching member storage devices.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IRaidEntityFactory
    {
        IRaidEntity Create(IRaidDto raidDto, IEnumerable<IStorageDeviceEntity> members);
    }
}
