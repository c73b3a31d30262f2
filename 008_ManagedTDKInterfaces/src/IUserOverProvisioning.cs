using System.Linq;

namespace ManagedTDK.Interfaces
{
    /// <summary>
    /// All sizes are in bytes, and maxNoShrinkSize never exceeds maxSize. Example: with estimates
    /// of 8 GB minimum, 40 GB no-shrink and 100 GB maximum, a request of 30 GB leaves the primary
    /// partition at its size, while 60 GB fits only by shrinking it. Call EstimateAvailableSpace
    /// before Enable when the size to request is not known.
    /// </summary>
    public interface IUserOverProvisioning
    {
        /// <summary>
        /// Function to check if device is capable of UOP
        /// </summary>
        /// <returns> non-zero status code if device is not capable of User Over Provisioning</returns>
        StatusBase CanRun();

        /// <summary>
        /// Function to get values representing the state of UOP, (enabled/disabled) and
        /// the size of the current UOP allocation.
        /// </summary>
        /// <param name="isEnabled">A reference value that will be set based on whether UOP is enabled</param>
        /// <param name="size">a reference value that will be set based on the size of the current allocated UOP space</param>
        /// <returns>a non-zero status code if the attempt is unsuccessful</returns>
        StatusBase GetOverProvisioningStatus(
            ref bool isEnabled,
            ref ulong size);

        /// <summary>
        /// Function to calculate the minimum, maximum, and maximum no-shrink sizes
        /// of UOP space that can be allocated before UOP starts using more space on
        /// the device. The maximum no-shrink size is defined as the maximum size supported by the drive when 
        /// increasing the size of over-provisioning will NOT cause shrinking of
        /// the primary partition. The "No-Shrink" value will be less than or equal to the true maximum.
        /// </summary>
        /// <param name="minSize">a reference value that will be set based on device's minimum allocatable size for UOP</param>
        /// <param name="maxNoShrinkSize">a reference value that will be set based on device's maximum allocatable
        /// size for UOP while preventing the device from allocating more space to perform UOP.</param>
        /// <param name="maxSize">a reference value that will be set based on the maximum allocatable size for UOP</param>
        /// <returns>a non-zero status code if the attempt is unsuccessful</returns>
        StatusBase EstimateAvailableSpace(
            ref ulong minSize,
            ref ulong maxNoShrinkSize,
            ref ulong maxSize);

        /// <summary>
        /// Function to enable UOP. UOP must be enabled using this function in order to perform UOP.
        /// Make sure to call <see cref="IUserOverProvisioning.EstimateAvailableSpace(ref ulong, ref ulong, ref ulong)"/>
        /// before calling the Enable function if you do not know the value of requestedSize
        /// </summary>
        /// <param name="requestedSize">the size (in bytes) to allocate for UOP space</param>
        /// <returns>a non-zero status code if the attempt is unsuccessful </returns>
        StatusBase Enable(ulong requestedSize);

        /// <summary>
        /// Function to disable UOP.
        /// </summary>
        /// <returns> a non-zero status code if the attempt is unsuccessful </returns>
        StatusBase Disable(bool extendDataPartition);
    }
}
