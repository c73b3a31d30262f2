namespace Domain.Interfaces
{
    /// <summary>
    /// UI theme options
    /// </summary>
    public enum ThemeSetting
    {
        /// <summary>
        /// Theme setting systems set default
        /// </summary>
        [Localization("SystemSettings")]
        Default,
        /// <summary>
        /// Theme setting user set to lightmode
        /// </summary>
        [Localization("LightMode")]
        LightMode,
        /// <summary>
        /// Theme setting user set to darkmode
        /// </summary>
        [Localization("DarkMode")]
        DarkMode,
    }
}
