namespace Domain.Interfaces
{
    /// <summary>
    /// Raid unsupported reason
    /// </summary>
    public enum RaidUnsupportedReason
    {
        /// <summary>
        /// Wrong number of drives for Raid
        /// </summary>
        [Localization("RaidDriveCount")]
        DriveCount,

        /// <summary>
        /// Unknown Raid Failure Reason
        /// </summary>
        [Localization("RaidUnknown")]
        Unknown,
        ChipUnsupported,
        DiskTypeUnsupported
    }
}
