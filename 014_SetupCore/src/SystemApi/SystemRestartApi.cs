/*
 * Asks the CIM helper to restart the system and reports the outcome as a bool rather than an
 * exception: any failure is logged and turned into false.
 */
using System;
using SetupCore.Interfaces.Cim;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.SystemApi
{
    public class SystemRestartApi : ISystemRestartApi
    {
        private readonly ICimHelper _cimHelper;
        private readonly ILogger _logger;

        public SystemRestartApi(ICimHelper cimHelper, ILogger logger)
        {
            _cimHelper = cimHelper;
            _logger = logger;
        }

        public bool RestartSystem()
        {
            try
            {
                _logger.Info("Invoking restart ...");

                _cimHelper.RestartSystem();

                // True means only that the restart request returned without throwing, not that the
                // machine has restarted.
                return true;
            }
            catch (Exception ex)
            {
                // Every exception type is caught, so callers must check the return value to learn
                // that the restart failed.
                _logger.Error(ex, "Restart failed");

                return false;
            }
        }
    }
}
