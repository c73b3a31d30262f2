/*
 * Returns the list of known RAID entities.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IShowRaidUseCase
    {
        List<IRaidEntity> GetRaids();
    }
}
