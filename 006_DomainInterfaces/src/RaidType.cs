using System;

namespace Domain.Interfaces
{
    /// <summary>
    /// Raid Type
    /// </summary>
    public enum RaidType
    {
        /// <summary>
        /// Raid 0
        /// </summary>
        [Localization("Raid0")]
        Raid0,

        /// <summary>
        /// Raid 1
        /// </summary>
        [Localization("Raid1")]
        Raid1,

        /// <summary>
        /// No Raid type selected
        /// </summary>
        [Localization("Unknown")]
        Unknown,
        StorageSpaces,
        StorageSpacesDirect
    }
}
