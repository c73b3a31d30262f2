/*
 * Each method makes one call on the toolkit's over-provisioning object and reduces its status to
 * IsSuccess: queries give null on failure and actions give false. IsEnabled and GetCurrentSize
 * each read the status afresh, so asking for both costs two toolkit reads, which can disagree if
 * the state changes between them. The size estimate, enable and disable run on the thread pool
 * through Task.Run.
 */
using System;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// User over-provisioning of one drive. A value the toolkit fails to read is null.
    /// </summary>
    public class UserOverprovisioningProvider : IUserOverprovisioningProvider
    {
        private readonly IUserOverProvisioning _userOverProvisioning;

        public UserOverprovisioningProvider(IUserOverProvisioning userOverProvisioning)
        {
            ArgumentNullException.ThrowIfNull(userOverProvisioning);
            _userOverProvisioning = userOverProvisioning;
        }

        public bool IsSupported() => _userOverProvisioning.CanRun().IsSuccess;

        public bool? IsEnabled()
        {
            bool isEnabled = false;
            ulong size = 0;
            return _userOverProvisioning.GetOverProvisioningStatus(ref isEnabled, ref size).IsSuccess ? isEnabled : null;
        }

        public ulong? GetCurrentSize()
        {
            bool isEnabled = false;
            ulong size = 0;
            return _userOverProvisioning.GetOverProvisioningStatus(ref isEnabled, ref size).IsSuccess ? size : null;
        }

        public Task<(ulong? MaxNoShrinkSize, ulong? MaxSize, ulong? MinSize)> GetSizesAsync()
        {
            return Task.Run<(ulong?, ulong?, ulong?)>(() =>
            {
                ulong minSize = 0, maxNoShrinkSize = 0, maxSize = 0;
                if (!_userOverProvisioning.EstimateAvailableSpace(ref minSize, ref maxNoShrinkSize, ref maxSize).IsSuccess)
                {
                    // A failed estimate yields null for all three sizes rather than the zero
                    // seeds.
                    return (null, null, null);
                }

                // The sizes are reordered from the toolkit's min, no-shrink max, max order; a read
                // of 10, 20, 30 returns (20, 30, 10).
                return (maxNoShrinkSize, maxSize, minSize);
            });
        }

        public Task<bool> EnableAsync(ulong requestedSize) => Task.Run(() => _userOverProvisioning.Enable(requestedSize).IsSuccess);

        public Task<bool> DisableAsync(bool extendDataPartition) => Task.Run(() => _userOverProvisioning.Disable(extendDataPartition).IsSuccess);
    }
}
