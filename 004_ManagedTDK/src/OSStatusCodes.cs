using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// This class contains the OSStatusCodes that can be return within a status object from a feature
    /// </summary>
    public static class OSStatusCodes
    {
        /// <summary>
        /// Set the Category and Code of this StatusCode for general IOCTL error
        /// </summary>
        public static ManagedTDK.Interfaces.StatusBase GeneralIoctlError { get { return new Status(1, -1, "");} }
    }
}
