/*
 * RAID volume data with members as plain device numbers; IRaidEntityFactory combines it with
 * storage device entities to build an IRaidEntity.
 */
using System;
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IRaidDto
    {
        Guid RaidId { get; }
        IList<uint> Members { get; }
        RaidType Type { get; }
        ulong Size { get; }
        string Name { get; }
        RaidStatus Status { get; }
        int Health { get; }
        RaidStripSize StripeSize { get; }
        ulong UsedSize { get; }
    }
}
