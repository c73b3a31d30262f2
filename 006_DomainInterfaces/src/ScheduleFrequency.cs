namespace Domain.Interfaces
{
    /// <summary>
    /// Schedule frequency
    /// </summary>
    public enum ScheduleFrequency
    {
        /// <summary>
        /// Schedule frequency disable
        /// </summary>
        [Localization("Disabled")]
        Disabled = 0,
        /// <summary>
        /// Scheduled frequency daily
        /// </summary>
        [Localization("EveryDay")]
        Daily = 1,
        /// <summary>
        /// Schedule frequency weekly
        /// </summary>
        [Localization("EveryWeek")]
        Weekly = 2,
        /// <summary>
        /// Schedule frequency monthly
        /// </summary>
        [Localization("EveryMonth")]
        Monthly = 3,
    }
}
