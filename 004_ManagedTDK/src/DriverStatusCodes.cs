using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// Each property builds a new Status on every read, so compare results by Category and Code
    /// rather than by reference. Code -1 marks the general error of each category.
    /// </summary>
    public static class DriverStatusCodes
    {
        /// <summary>
        /// Set the Category and Code of this StatusCode for general Microsoft RST driver error
        /// </summary>
        public static ManagedTDK.Interfaces.StatusBase GeneralMSFTDriverError { get { return new Status(13, -1, "");} }
        /// <summary>
        /// Set the Category and Code of this StatusCode for general RST driver error
        /// </summary>
        public static ManagedTDK.Interfaces.StatusBase GeneralRSTDriverError { get { return new Status(4, -1, ""); } }

        /// <summary>
        /// Set the Category and Code of this StatusCode for general NSG driver error
        /// </summary>
        public static ManagedTDK.Interfaces.StatusBase GeneralNSGDriverError { get { return new Status(3, -1, ""); } }
    }
}
