namespace SetupCore.Interfaces.SystemApi
{
    // ReSharper disable InconsistentNaming
    // Error names are kept as in the original source for the sake of the convenience.
    public enum WindowsError
    {
        /// <summary>
        /// Success (no error occurred).
        /// </summary>
        SUCCESS = 0,

        /// <summary>
        /// Incorrect function.
        /// </summary>
        INVALID_FUNCTION = 1,

        /// <summary>
        /// The system cannot find the file specified.
        /// </summary>
        FILE_NOT_FOUND = 2,

        /// <summary>
        /// The system cannot find the path specified.
        /// </summary>
        PATH_NOT_FOUND = 3,

        /// <summary>
        /// More data is available.
        /// </summary>
        MORE_DATA = 234,

        /// <summary>
        /// No more data is available.
        /// </summary>
        NO_MORE_ITEMS = 259,

        /// <summary>
        /// The installer process was unable to complete the installation of the service after the service was successfully marked for installation.
        /// </summary>
        INSTALL_SERVICE_FAILURE = 1601,

        /// <summary>
        /// The user left the installer before commencing the actual installation process by clicking Cancel or Exit on the initial wizard screen.
        /// </summary>
        INSTALL_USEREXIT = 1602,

        /// <summary>
        /// A fatal error occurred during installation.
        /// </summary>
        INSTALL_FAILURE = 1603,


        /// <summary>
        /// Another installation is already in progress.
        /// Complete that installation before proceeding with this install.
        /// </summary>
        INSTALL_ALREADY_RUNNING = 1618,


        /// <summary>
        /// This installation package is not supported by this operating system.
        /// </summary>
        INSTALL_PLATFORM_UNSUPPORTED = 1633,


        /// <summary>
        /// The command line arguments passed to the installer where incorrect.
        /// </summary>
        INVALID_COMMAND_LINE = 1639,

        /// <summary>
        /// The restart was successful.
        /// </summary>
        SUCCESS_REBOOT_INITIATED = 1641,

        /// <summary>
        /// The installation was successful.
        /// A restart is required to complete the installation.
        /// This does not include installations where the ForceReboot property is used.
        /// </summary>
        SUCCESS_REBOOT_REQUIRED = 3010,

        /// <summary>
        /// The installation was successful.
        /// A restart is required to complete the installation.
        /// This does not include installations where the ForceReboot property is used.
        /// </summary>
        SUCCESS_RESTART_REQUIRED = 3011,
    }
}
