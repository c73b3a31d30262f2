using System;

namespace ManagedTDK
{
    /// <summary>
    /// Version compares component by component. For example, 1.82.0 is below 1.82.1 and below
    /// 1.100.0.
    /// </summary>
    public class TdkVersions
    {
        /// <summary>
        /// Gets or sets a version structure for SSD Scan Boost
        /// </summary>
        public static Version BoostVersion = new Version(1, 82, 0);
    }
}
