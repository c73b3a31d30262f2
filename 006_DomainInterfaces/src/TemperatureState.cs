namespace Domain.Interfaces
{
    /// <summary>
    /// Temperature status.
    /// </summary>
    public enum TemperatureState
    {
        /// <summary>
        /// Temperature status cold.
        /// </summary>
        [Localization("Normal")]
        Cold,

        /// <summary>
        /// Temperature status normal.
        /// </summary>
        [Localization("Normal")]
        Normal,

        /// <summary>
        /// Temperature status warning.
        /// </summary>
        [Localization("Warning")]
        Warning,

        /// <summary>
        /// Temperature status critical.
        /// </summary>
        [Localization("Critical")]
        Critical,

        /// <summary>
        /// Temperature status is unknown.
        /// </summary>
        [Localization("Unknown")]
        Unknown,

        /// <summary>
        /// Temperature status is not available.
        /// </summary>
        [Localization("NotAvailable")]
        NotAvailable
    }
}
