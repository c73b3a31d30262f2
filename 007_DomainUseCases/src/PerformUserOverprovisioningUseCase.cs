/*
 * Enables or disables user overprovisioning on one device. Each action runs through the base
 * class's blocking-operation wrapper, registered for that single device under the
 * UserOverProvisioning feature. Enabling first reads the allowed sizes and clamps the requested
 * size to the maximum. Exceptions from the provider's enable or disable call are logged and
 * reported as false.
 */
namespace Domain.UseCases
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Domain.DataInterfaces;
    using Domain.Interfaces;

    /// <summary>
    /// Represents actions for User Overprovisioning.
    /// </summary>
    public class PerformUserOverprovisioningUseCase : BlockingOperationUseCase, IPerformUserOverprovisioningUseCase
    {
        private IUserOverprovisioningProvider _userOverprovisioningProvider;
        private uint _deviceNumber;

        public PerformUserOverprovisioningUseCase(IUserOverprovisioningProvider userOverprovisioningProvider, ILogger logger, uint deviceNumber, IEventNotifier eventNotifier)
            : base(eventNotifier, new List<uint> { deviceNumber }, logger, FeatureName.UserOverProvisioning)
        {
            ArgumentNullException.ThrowIfNull(userOverprovisioningProvider);
            ArgumentNullException.ThrowIfNull(logger);

            _userOverprovisioningProvider = userOverprovisioningProvider;
            _logger = logger;
            _deviceNumber = deviceNumber;
        }

        /// <inheritdoc />
        public async Task<bool> EnableAsync(ulong requestedSize)
        {
            // The lambda carries the requested size into the blocking operation, which only takes
            // a parameterless delegate.
            return await RunBlockingOperationAsync(async () => await BlockingEnableAsync(requestedSize));
        }

        /// <inheritdoc />
        public async Task<bool> DisableAsync()
        {
            return await RunBlockingOperationAsync(BlockingDisableAsync);
        }

        private async Task<bool> BlockingDisableAsync()
        {
            _logger.InfoWithSeparator($"Try to disable User Overprovisioning feature on device {_deviceNumber}...");

            try
            {
                var result = await _userOverprovisioningProvider.DisableAsync(true);
                _logger.Info($"Completed disabling User Overprovisioning feature on device {_deviceNumber}...");

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception thrown while invoking action DisableAsync");
                return false;
            }
        }

        private async Task<bool> BlockingEnableAsync(ulong requestedSize)
        {
            // This call sits outside the try block, so an exception here is not caught by this
            // method and reaches RunBlockingOperationAsync.
            var userOverprovisioningSizes = await _userOverprovisioningProvider.GetSizesAsync();
            var maximumSize = userOverprovisioningSizes.Item2;
            // Item2 is nullable, and a null maximum makes the lifted comparison false, so the
            // request passes unchanged. For example, a request of 500 bytes with a maximum of 300
            // is sent as 300.
            if (requestedSize > maximumSize)
            {
                requestedSize = maximumSize.Value;
            }

            _logger.InfoWithSeparator($"Try to enable User Overprovisioning feature with size {requestedSize}B on device {_deviceNumber}...");

            try
            {
                var result = await _userOverprovisioningProvider.EnableAsync(requestedSize);
                _logger.Info($"Completed enabling User Overprovisioning feature with size {requestedSize}B on device {_deviceNumber}...");

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception thrown while invoking action EnableAsync");
                return false;
            }
        }
    }
}
