namespace SetupCore.Interfaces.Dism
{
    /// <summary>
    /// Specifies the logging level.
    /// </summary>
    public enum DismLogLevel
    {
        /// <summary>
        /// Logs only error messages.
        /// </summary>
        LogErrors,
        /// <summary>
        /// Logs error and warning messages.
        /// </summary>
        LogErrorsWarnings,
        /// <summary>
        /// Logs error, warning, and informational messages.
        /// </summary>
        LogErrorsWarningsInfo,
    }
}
