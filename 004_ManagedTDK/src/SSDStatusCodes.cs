using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// This class contains the SSD specific StatusCodes that can be return within a status object from a feature
    /// </summary>
    public static class SSDStatusCodes
    {
        /// <summary>
        /// Set the Category and Code of this StatusCode for a general NVMe error
        /// </summary>
        public static ManagedTDK.Interfaces.StatusBase GenericNVMeError { get { return new Status(0x17, -1, ""); } }

        /// <summary>
        /// Set the Category and Code of this StatusCode for a general NVMe command specific error
        /// </summary>
        public static ManagedTDK.Interfaces.StatusBase CommandSpecificNVMeError { get { return new Status(0x16, -1, ""); } }
    }
}
