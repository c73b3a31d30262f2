using System;

namespace Domain.Interfaces
{
    /// <summary>
    /// Provider Type
    /// </summary>
    public enum ProviderType
    {
        /// <summary>
        /// Intel Provider Type
        /// </summary>
        [Localization("Intel")]
        Intel,

        /// <summary>
        /// Lanbero Provider Type
        /// </summary>
        [Localization("Lanbero")]
        Lanbero,

        /// <summary>
        /// Microsoft Provider Type
        /// </summary>
        [Localization("Microsoft")]
        Microsoft,

        /// <summary>
        /// Unknown Provider Type
        /// </summary>
        [Localization("NotAvailable")]
        Unknown
    }
}
