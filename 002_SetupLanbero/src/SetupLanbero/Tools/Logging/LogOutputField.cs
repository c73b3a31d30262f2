namespace SetupLanbero.Tools.Logging
{
    /// <summary>
    /// Output order comes from the list given to LogEntryFormatter, not this declaration.
    /// </summary>
    public enum LogOutputField
    {
        LEVEL,
        DATE_TIME,
        MESSAGE,
        /// <summary>
        /// The time of the entry in UTC, from the formatter's time wrapper.
        /// </summary>
        UtcDateTime,
        /// <summary>
        /// The module (assembly) whose code wrote the entry.
        /// </summary>
        Module,
    }
}
