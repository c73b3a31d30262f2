/*
 * Holds the selections for a new Raid as settable properties. The constructor calls Clear, so a
 * new instance starts in the reset state.
 */
namespace Domain.UseCases
{
    using System.Collections.Generic;
    using Domain.Interfaces;

    /// <summary>
    /// Holds the data selected for Raid creation.
    /// </summary>
    public class RaidCreationData : IRaidCreationData
    {
        public RaidCreationData()
        {
            Clear();
        }

        public RaidType SelectedRaidType { get; set; }

        public RaidStripSize SelectedStripSize { get; set; }

        public string RaidName { get; set; }

        public List<uint> SelectedMembers { get; set; }

        public double? VolumeMaxSize { get; set; }

        /// <summary>
        /// Resets to an Unknown type, 256 kB strips, no name, a fresh empty member list and a
        /// maximum size of 0 rather than null.
        /// </summary>
        public void Clear()
        {
            SelectedRaidType = RaidType.Unknown;
            SelectedStripSize = RaidStripSize.Size256kB;
            RaidName = null;
            SelectedMembers = new List<uint>();
            VolumeMaxSize = 0;
        }
    }
}
