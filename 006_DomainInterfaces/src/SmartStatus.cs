namespace Domain.Interfaces
{
    /// <summary>
    /// SMART attribute status.
    /// </summary>
    public enum SmartStatus
    {
        /// <summary>
        /// Smart status is ok.
        /// </summary>
        [Localization("Ok")]
        Ok,
        /// <summary>
        /// Smart status is warning.
        /// </summary>
        [Localization("Warning")]
        Warning,
        /// <summary>
        /// Smart status is critical.
        /// </summary>
        [Localization("Critical")]
        Critical,
        /// <summary>
        /// Smart status is unknown.
        /// </summary>
        [Localization("Unknown")]
        Unknown
    };
}
