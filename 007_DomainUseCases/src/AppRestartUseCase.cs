/*
 * Wraps the provider call that registers the app for restart. It logs before and after the call,
 * and it turns any exception into a false return with outcome 0, so callers check the bool instead
 * of catching.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using System;

namespace Domain.UseCases
{
    public class AppRestartUseCase : IAppRestartUseCase
    {
        private readonly ILogger _logger;
        private readonly IAppRestartProvider _appRestartProvider;
        public AppRestartUseCase(ILogger logger, IAppRestartProvider appRestartProvider)
        {
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(appRestartProvider, nameof(appRestartProvider));
            _logger = logger;
            _appRestartProvider = appRestartProvider;
        }

        /// <summary>
        /// outcome carries whatever code the provider returns. A true result means only that no
        /// exception was thrown, not that the code signals success.
        /// </summary>
        public bool RegisterAppRestart(string pwzCommandLine, AppRestartFlags dwFlags, out uint outcome)
        {
            try
            {
                _logger.Info("Registering app for restart");
                outcome = _appRestartProvider.RegisterAppRestart(pwzCommandLine, dwFlags);
                _logger.Info($"App registered for restart with outcome: {outcome}");
                return true;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Exception occurred and RegisterAppRestart");
                outcome = 0;
                return false;
            }
        }
    }
}
