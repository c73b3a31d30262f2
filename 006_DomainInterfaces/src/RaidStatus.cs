namespace Domain.Interfaces
{
    /// <summary>
    /// Raid Status
    /// </summary>
    public enum RaidStatus
    {
        /// <summary>
        /// Raid is Normal
        /// </summary>
        [Localization("Normal")]
        Normal,
        /// <summary>
        /// Raid is it migration in progress
        /// </summary>
        [Localization("MigrationInProgress")]
        MigrationInProgress,
        /// <summary>
        /// Raid status is unknown
        /// </summary>
        [Localization("Unknown")]
        Unknown
    }
}
