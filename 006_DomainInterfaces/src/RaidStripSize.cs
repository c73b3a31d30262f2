namespace Domain.Interfaces
{
    /// <summary>
    /// Raid strip size
    /// </summary>
    public enum RaidStripSize
    {
        /// <summary>
        /// Strip size 4kB
        /// </summary>
        [Localization("Size4kB")]
        Size4kB = 4,
        /// <summary>
        /// Strip size 8kB
        /// </summary>
        [Localization("Size8kB")]
        Size8kB = 8,
        /// <summary>
        /// Strip size 16kB
        /// </summary>
        [Localization("Size16kB")]
        Size16kB = 16,
        /// <summary>
        /// Strip size 32kB
        /// </summary>
        [Localization("Size32kB")]
        Size32kB = 32,
        /// <summary>
        /// Strip size 64kB
        /// </summary>
        [Localization("Size64kB")]
        Size64kB = 64,
        /// <summary>
        /// Strip size 128kB
        /// </summary>
        [Localization("Size128kB")]
        Size128kB = 128,
        /// <summary>
        /// Strip size 256kB
        /// </summary>
        [Localization("Size256kB")]
        Size256kB = 256,
        /// <summary>
        /// Strip size 512kB
        /// </summary>
        [Localization("Size512kB")]
        Size512kB = 512,
        /// <summary>
        /// Strip size 1024kB
        /// </summary>
        [Localization("Size1024kB")]
        Size1024kB = 1024,
    }
}
