namespace Domain.Interfaces
{
    /// <summary>
    /// Unit of transfer speed.
    /// </summary>
    public enum TransferSpeedUnit
    {
        /// <summary>
        /// Transfer speed in kilobytes per second.
        /// </summary>
        [Localization("KilobytesPerS")]
        KilobytesPerS,
        /// <summary>
        /// Transfer speed in megabytes per second.
        /// </summary>
        [Localization("MegabytesPerS")]
        MegabytesPerS,
    }
}
