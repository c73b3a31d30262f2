namespace Domain.Interfaces
{
    /// <summary>
    /// Raid Boot Status
    /// </summary>
    public enum RaidBootStatus
    {
        /// <summary>
        /// Raid boot not supported
        /// </summary>
        NotSupported = 0,
        /// <summary>
        /// Raid boot enabled
        /// </summary>
        Enabled,
        /// <summary>
        /// Raid boot disabled
        /// </summary>
        Disabled,
        /// <summary>
        /// Raid boot failed
        /// </summary>
        Failed,
        /// <summary>
        /// Raid boot shifting
        /// </summary>
        Shifting,
        /// <summary>
        /// Raid boot reboot pending
        /// </summary>
        RebootPending,
        /// <summary>
        /// Raid boot unknown
        /// </summary>
        Unknown,
    }
}
