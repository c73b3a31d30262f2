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
    }
}
