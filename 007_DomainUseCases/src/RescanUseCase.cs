/*
 * Has the device mapper rescan on a thread-pool thread. It returns true once the scan finishes, or
 * false after logging any exception the scan throws.
 */
namespace Domain.UseCases
{
    using System;
    using System.Threading.Tasks;
    using Domain.DataInterfaces;
    using Domain.Interfaces;

    /// <summary>
    /// Use case for forcing scan of RST Device Mapper
    /// </summary>
    public class RescanUseCase : IRescanUseCase
    {
        private IDeviceMapper _deviceMapper;
        private ILogger _logger;

        public RescanUseCase(ILogger logger, IDeviceMapper deviceMapper)
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(deviceMapper);

            _logger = logger;
            _deviceMapper = deviceMapper;
        }

        /// <inheritdoc />
        public async Task<bool> RescanAsync()
        {
            try
            {
                _logger.InfoWithSeparator("Executing RescanAsync");

                // Task.Run moves the scan off the calling thread. Awaiting it brings any exception
                // from the scan back into the catch below.
                await Task.Run(() => _deviceMapper.Scan());

                _logger.Info($"Completed RescanAsync");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception throw at RescanAsync");
                return false;
            }

            return true;
        }
    }
}
