namespace ManagedTDK.Interfaces
{
    /// <summary>
    /// Virtual properties with protected setters, so only subclasses fill them. Each one is null
    /// until assigned.
    /// </summary>
    public abstract class SystemInformationBase : FeatureBase
    {

        // Properties
        #region Properties
        /// <summary>
        /// Operating System Name
        /// </summary>
        public virtual string OperatingSystemName { get; protected set; }

        /// <summary>
        /// Operating System Version
        /// </summary>
        public virtual string OperatingSystemVersion { get; protected set; }

        /// <summary>
        /// CPU Name
        /// </summary>
        public virtual string CpuName { get; protected set; }

        /// <summary>
        /// Motherboard Manufacturer
        /// </summary>
        public virtual string MotherboardManufacturer { get; protected set; }

        /// <summary>
        /// Motherboard Model
        /// </summary>
        public virtual string MotherboardModel { get; protected set; }

        /// <summary>
        /// Computer Name
        /// </summary>
        public virtual string ComputerName { get; protected set; }
        #endregion

    }
}
