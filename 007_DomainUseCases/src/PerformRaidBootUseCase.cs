/*
 * Wraps a Raid Boot provider with logging, a support check and exception handling. Enable, Disable
 * and GetStatus first ask the provider whether it can run, act only if it can, and reduce the
 * outcome to a bool. RevertChanges skips that check and returns the provider's own status. The
 * provider is fetched from the feature executor on first use and then reused. Any exception is
 * logged and becomes a false or null result.
 */
namespace Domain.UseCases
{
    using System;
    using Domain.DataInterfaces;
    using Domain.Interfaces;

    /// <summary>
    /// Use case for enabling and disabling Raid Boot.
    /// </summary>
    public class PerformRaidBootUseCase : IPerformRaidBootUseCase
    {
        private ILogger _logger;
        /// <summary>
        /// Deferred so that building the use case does not call the feature executor. The first
        /// access runs the lookup, and Lazy caches its result even when that result is null.
        /// </summary>
        private Lazy<IRaidBootProvider> _lazyRaidBootProvider;

        public PerformRaidBootUseCase(IFeatureExecutor featureExecutor, ILogger logger)
        {
            ArgumentNullException.ThrowIfNull(featureExecutor);
            ArgumentNullException.ThrowIfNull(logger);

            _lazyRaidBootProvider = new Lazy<IRaidBootProvider>(() => featureExecutor.GetRaidBootProvider());

            _logger = logger;
        }

        /// <inheritdoc />
        public bool Enable()
        {
            IOperationStatus operationStatus = null;
            try
            {
                _logger.InfoWithSeparator("Enabling Raid Boot...");
                IOperationStatus canRunResult = _raidBootProvider.CanRun();
                // When CanRun fails, operationStatus stays null, so the method returns false, the
                // same as after an exception.
                if (canRunResult.IsSuccess)
                {
                    operationStatus = _raidBootProvider.Enable();
                    _logger.Info($"Operation completed with status:  isSuccess:{operationStatus.IsSuccess} message: {operationStatus.Message} code: {operationStatus.Code}");
                }
                else
                {
                    _logger.Info($"Operation is not supported: message: {canRunResult.Message} code: {canRunResult.Code}");
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Error while performing Raid Boot enable: {ex}");
            }

            // True only when Enable actually ran and reported success. An unsupported platform, an
            // exception or a failed status all give false.
            return operationStatus?.IsSuccess == true;
        }

        /// <inheritdoc />
        public bool Disable()
        {
            IOperationStatus operationStatus = null;
            try
            {
                _logger.InfoWithSeparator("Disabling Raid Boot...");
                IOperationStatus canRunResult = _raidBootProvider.CanRun();
                if (canRunResult.IsSuccess)
                {
                    operationStatus = _raidBootProvider.Disable();
                    _logger.Info($"Operation completed with status:  isSuccess:{operationStatus.IsSuccess} message: {operationStatus.Message} code: {operationStatus.Code}");
                }
                else
                {
                    _logger.Info($"Operation is not supported: message: {canRunResult.Message} code: {canRunResult.Code}");
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Error while performing Raid Boot disable: {ex}");
            }

            return operationStatus?.IsSuccess == true;
        }

        public bool GetStatus(out RaidBootStatus status)
        {
            IOperationStatus operationStatus = null;
            // Unknown is what callers see when CanRun fails or an exception occurs before the
            // provider writes the status.
            status = RaidBootStatus.Unknown;
            try
            {
                _logger.InfoWithSeparator("Getting Raid Boot Status...");

                // A null provider counts as Raid Boot being off: the method reports Disabled and
                // true without calling CanRun. If nothing earlier touched the property, reading it
                // here triggers the lookup.
                if (_raidBootProvider == null)
                {
                    status = RaidBootStatus.Disabled;

                    return true;
                }

                IOperationStatus canRunResult = _raidBootProvider.CanRun();
                if (canRunResult.IsSuccess)
                {
                    // The provider writes straight into the caller's out parameter, so whatever it
                    // sets stands even when the returned status is not a success.
                    operationStatus = _raidBootProvider.GetStatus(out status);
                    _logger.Info($"Operation completed with status:  isSuccess:{operationStatus.IsSuccess} message: {operationStatus.Message} code: {operationStatus.Code}");
                }
                else
                {
                    _logger.Info($"Operation is not supported: message: {canRunResult.Message} code: {canRunResult.Code}");
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Error while getting  Raid Boot status: {ex}");
            }

            return operationStatus?.IsSuccess == true;
        }

        public IOperationStatus RevertChanges()
        {
            IOperationStatus operationStatus = null;
            try
            {
                _logger.InfoWithSeparator("Reverting Changes for Boot Support");

                // Unlike the other actions, there is no CanRun check here. The provider's status
                // object is returned as is, or null when an exception was logged.
                operationStatus = _raidBootProvider.Revert();
                _logger.Info($"Revert Operation result:{operationStatus}");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception thrown while reverting changes for boot support");
            }

            return operationStatus;
        }

        /// <summary>
        /// Every access goes through Lazy.Value, so all methods share the single provider created
        /// on first use.
        /// </summary>
        private IRaidBootProvider _raidBootProvider => _lazyRaidBootProvider.Value;
    }
}
