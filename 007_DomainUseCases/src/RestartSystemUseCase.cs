/*
 * Starts a system restart through the restart provider. It also tells whether a reboot has
 * happened since a given time, by comparing system uptime with the time elapsed since then.
 */
namespace Domain.UseCases
{
    using System;
    using System.Threading.Tasks;
    using Domain.Interfaces;

    /// <summary>
    /// Use case responsible for restarting the computer.
    /// </summary>
    public class RestartSystemUseCase : IRestartSystemUseCase
    {
        private ILogger _logger;
        private IRestartProvider _restartProvider;
        private IEnvironment _environment;

        public RestartSystemUseCase(ILogger logger, IRestartProvider restartProvider, IEnvironment environment)
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(restartProvider);
            ArgumentNullException.ThrowIfNull(environment);

            _logger = logger;
            _restartProvider = restartProvider;
            _environment = environment;
        }

        /// <inheritdoc />
        public async Task<bool> RestartSystem()
        {
            _logger.InfoWithSeparator("Initiating reboot");

            try
            {
                var result = await _restartProvider.RestartSystemAsync();
                _logger.Info("Completed RestartSystem call");
                // The provider's result is passed through; an exception is logged and falls
                // through to false.
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error during reboot process start");
            }

            return false;
        }

        /// <inheritdoc />
        public bool HasRebootOccuredSince(DateTimeOffset sinceDateTime)
        {
            // Uptime shorter than the elapsed time means the machine started after sinceDateTime.
            // Example: a time 10 minutes ago with 4 minutes of uptime gives 4 < 10, so true. With
            // 3 hours of uptime, the result is false.
            var offset = DateTimeOffset.UtcNow - sinceDateTime;
            return TimeSpan.FromMilliseconds(_environment.MillisecondsSinceReboot) < offset;
        }
    }
}
