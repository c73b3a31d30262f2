namespace Domain.Interfaces
{
    /// <summary>
    /// Toolkit update status
    /// </summary>
    public enum ToolkitUpdateStatus
    {
        /// <summary>
        /// Status does not match other status'
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// System is up to date
        /// </summary>
        NoUpdates,
        /// <summary>
        /// Update is available at users convenience
        /// </summary>
        Available,
        /// <summary>
        /// User must update
        /// </summary>
        Required,
        /// <summary>
        /// Error while checking for updates
        /// </summary>
        Error,
        /// <summary>
        /// Update is available and custom must be re-installed
        /// </summary>
        AvailableWithReinstall,
        /// <summary>
        /// Toolkit isn't installed with installer. No updates, must func.exe to re-install
        /// </summary>
        ManualReinstall
    }
}
