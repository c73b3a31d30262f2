namespace Domain.Interfaces
{
    /// <summary>
    /// Time unit
    /// </summary>
    public enum TimeUnit
    {
        /// <summary>
        /// Time unit minutes
        /// </summary>
        Minutes,
        /// <summary>
        /// Time unit seconds
        /// </summary>
        Seconds,
        /// <summary>
        /// Time unit milliseconds
        /// </summary>
        Milliseconds,
    }
}
