/*
 * Drives one IRunningFeature on one device. RunAsync starts the feature and polls until it reports
 * running or complete. It then pushes progress through PercentUpdated while awaiting the execution
 * task, and finishes by raising RunCompleted with a result built from the feature's pass, cancel
 * and status values. Cancel asks the feature to stop and polls until it is no longer running.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using System;
using System.Threading.Tasks;

namespace Domain.UseCases
{
    public class FeatureRunnerUseCase : IFeatureRunnerUseCase
    {
        public event IFeatureRunnerUseCase.FinalResultEventHandler RunCompleted;
        public event EventHandler<int> PercentUpdated;
        public bool CanEnable
        {
            get
            {
                return _feature.CanEnable;
            }
        }
        private ILogger _logger;
        private string _deviceName;
        private IRunningFeature _feature;
        private Func<bool, bool, int, int, IFeatureResult> _featureResultCreator;
        public FeatureRunnerUseCase(ILogger logger, IRunningFeature feature, Func<bool, bool, int, int, IFeatureResult> featureResultCreator, uint deviceId)
        {
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(feature, nameof(feature));
            ArgumentNullException.ThrowIfNull(featureResultCreator, nameof(featureResultCreator));
            _feature = feature;
            _logger = logger;
            _featureResultCreator = featureResultCreator;
            _deviceName = $"device {deviceId}";
        }
        public virtual async Task RunAsync(int updateInterval)
        {
            try
            {
                // Execute is started before the wait loop so the loop can observe the running
                // flag. Its task is awaited later, together with the progress loop.
                var featureExecute = _feature.Execute();
                _logger.InfoWithSeparator($"{_feature.GetFeatureName()} feature on {_deviceName} has beed started...");
                // The do-while always waits at least one interval, even if the feature is already
                // complete. It has no timeout, so it polls until one of the two flags becomes
                // true.
                do
                {
                    await Task.Delay(updateInterval);
                } while (!_feature.IsRunning && ! _feature.IsComplete);

                var percentUpdater = UpdatePercent(updateInterval);

                await Task.WhenAll(featureExecute, percentUpdater);

                _logger.Info($"{_feature.GetFeatureName()} feature on {_deviceName} has completed");
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Exception during {_feature.GetFeatureName()} execute.");
            }
            finally
            {
                OnRunCompleted();
            }
        }

        public async Task Cancel(int updateInterval)
        {
            _logger.Info($"{_feature.GetFeatureName()} feature on {_deviceName} canceling...");
            _feature.Cancel();
            // No timeout: the task completes only once IsRunning goes false.
            while (_feature.IsRunning)
            {
                await Task.Delay(updateInterval);
            }
            _logger.Info($"{_feature.GetFeatureName()} feature on {_deviceName} canceled");
        }

        protected virtual void OnRunCompleted()
        {
            _logger.Info($"{_feature.GetFeatureName()} feature on {_deviceName} finished with result " +
                        $"Is Passed: {_feature.Pass}, " +
                        $"Is Canceled: {_feature.IsCanceled}, " +
                        $"Status Category: {_feature.StatusCategory}, " +
                        $"Status Code: {_feature.StatusCode}");
            RunCompleted?.Invoke(this, _featureResultCreator(_feature.Pass, _feature.IsCanceled, _feature.StatusCategory, _feature.StatusCode));
        }

        protected virtual void OnPercentUpdated()
        {
            PercentUpdated?.Invoke(this, _feature.Progress);
        }

        private async Task UpdatePercent(int updateInterval)
        {
            // Progress is sent once per interval while the feature is running and not canceled. If
            // the feature has already stopped when this loop starts, no update is sent.
            while (_feature.IsRunning && !_feature.IsCanceled)
            {
                OnPercentUpdated();
                await Task.Delay(updateInterval);
            }
        }
    }
}
