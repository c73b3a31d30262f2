namespace Domain.Interfaces
{
    /// <summary>
    /// Values rise with severity, so any numeric comparison of levels depends on this order.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Normal message (FYI). Uses only INFO logs
        /// </summary>
        INFO = 0,
        /// <summary>
        /// Warning message. Uses only INFO, WARNING logs.
        /// </summary>
        WARNING = 1,
        /// <summary>
        /// Error message. Uses INFO, WARNING, ERROR logs.
        /// </summary>
        ERROR = 2,
    }
}
