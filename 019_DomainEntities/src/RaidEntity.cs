using System;
using System.Collections.Generic;
using Domain.Interfaces;

namespace Domain.Entities
{
    /// <summary>
    /// A RAID volume with its member drives. Members is kept as given, so a deferred query is
    /// evaluated each time it is enumerated.
    /// </summary>
    public class RaidEntity : IRaidEntity
    {
        public RaidEntity(IRaidDto raidDto, IEnumerable<IStorageDeviceEntity> members)
        {
            RaidId = raidDto.RaidId;
            Name = raidDto.Name;
            Type = raidDto.Type;
            Size = raidDto.Size;
            Status = raidDto.Status;
            UsedSize = raidDto.UsedSize;
            Health = raidDto.Health;
            StripeSize = raidDto.StripeSize;
            Members = members;
        }

        public IEnumerable<IStorageDeviceEntity> Members { get; }
        public Guid RaidId { get; }
        public string Name { get; }
        public RaidType Type { get; }
        public ulong Size { get; }
        public RaidStatus Status { get; }
        public ulong UsedSize { get; }
        public int Health { get; }
        public RaidStripSize StripeSize { get; }
    }
}
