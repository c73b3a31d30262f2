namespace ManagedTDK.Interfaces
{
    // <summary>
    // RAID boot support state.
    // </summary>
    public enum RaidBootSupportState
    {
        /// <summary>
        /// NotSupported or not configured
        /// </summary>
        NotSupported,
        /// <summary>
        /// support enabled
        /// </summary>
        Enabled,
        /// <summary>
        ///  support not enabled 
        /// </summary>
        Disabled,
        /// <summary>
        /// Enable/Rollback operation failed
        /// </summary>
        Failed,
        /// <summary>
        /// A reboot is required for the requested 
        /// operation to take effect.
        /// </summary>
        PendingReboot,
        /// <summary>
        /// Unknown error
        /// </summary>
        Unknown
    }

    /// <summary>
    /// PendingReboot from GetState means a requested change is not live yet. state is passed by
    /// ref, so the caller must assign it before the call.
    /// </summary>
    public interface IRaidBootSupport
    {
        StatusBase CanRun();
        StatusBase Enable();
        StatusBase Disable();
        StatusBase Rollback();
        StatusBase GetState(
            ref RaidBootSupportState state
            );
    }
}
