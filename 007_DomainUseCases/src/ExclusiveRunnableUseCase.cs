/*
 * Runs a feature exactly as the base runner does, but wraps the whole run in the injected blocking
 * operation. The run is therefore refused while another feature holds overlapping devices, and its
 * own start and finish are announced to others. Conflict checks and the other running feature's
 * name are passed straight through to that same object.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Domain.UseCases
{
    public class ExclusiveRunnableUseCase : FeatureRunnerUseCase, IExclusiveRunnableUseCase
    {
        private IBlockingOperationUseCase _blockingOperationUseCase;
        public ExclusiveRunnableUseCase(ILogger logger, IRunningFeature feature, Func<bool, bool, int, int, IFeatureResult> featureResultCreator, uint deviceId, IBlockingOperationUseCase sequentialFeatureUseCase) : base(logger, feature, featureResultCreator, deviceId)
        {
            ArgumentNullException.ThrowIfNull(sequentialFeatureUseCase, nameof(sequentialFeatureUseCase));
            _blockingOperationUseCase = sequentialFeatureUseCase;
        }

        public bool IsCurrentFeatureAffected((FeatureName featureName, bool isStart, List<uint> deviceNumbers) args)
        {
            return _blockingOperationUseCase.IsCurrentFeatureAffected(args);
        }

        public FeatureName? OtherRunningFeatureName => _blockingOperationUseCase.OtherRunningFeatureName;

        public override async Task RunAsync(int updateInterval)
        {
            // If another feature is recorded, the exception from RunBlockingOperationAsync escapes
            // before base.RunAsync starts, so RunCompleted is not raised. The true value exists
            // only to fit the generic signature.
            await _blockingOperationUseCase.RunBlockingOperationAsync(async () =>
            {
                await base.RunAsync(updateInterval);
                return true;
            });
        }
    }
}
