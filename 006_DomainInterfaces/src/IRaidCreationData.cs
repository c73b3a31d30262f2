/*
 * Mutable form state for creating a RAID: name, type, strip size, member device numbers and an
 * optional maximum volume size, plus a Clear method.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IRaidCreationData
    {
        string RaidName { get; set; }
        RaidType SelectedRaidType { get; set; }
        RaidStripSize SelectedStripSize { get; set; }
        List<uint> SelectedMembers { get; set; }
        double? VolumeMaxSize { get; set; }
        void Clear();
    }
}
