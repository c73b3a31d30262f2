using System;
using System.Collections.Generic;
using Domain.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// One RAID volume, filled by DeviceMapper from the toolkit's volume device.
    /// </summary>
    public class RaidDto : IRaidDto
    {
        public Guid RaidId { get; set; }
        public IList<uint> Members { get; set; } = new List<uint>();
        public RaidType Type { get; set; }
        public ulong Size { get; set; }
        public string Name { get; set; }
        public RaidStatus Status { get; set; }
        public int Health { get; set; }
        public RaidStripSize StripeSize { get; set; }
        public ulong UsedSize { get; set; }
    }
}
