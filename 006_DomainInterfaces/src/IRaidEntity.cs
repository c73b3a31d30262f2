/*
 * RAID volume with its members resolved to storage device entities instead of the DTO's plain
 * device numbers, plus identity, type, sizes, status, health and stripe size.
 */
using System;
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IRaidEntity
    {
        IEnumerable<IStorageDeviceEntity> Members { get; }
        Guid RaidId { get; }
        string Name { get; }
        RaidType Type { get; }
        ulong Size { get; }
        RaidStatus Status { get; }
        ulong UsedSize { get; }
        int Health { get; }
        RaidStripSize StripeSize { get; }
    }
}
