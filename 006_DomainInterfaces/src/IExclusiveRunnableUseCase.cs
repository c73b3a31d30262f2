/*
 * A runnable feature that also reports exclusivity and checks whether a feature start or finish
 * tuple affects it.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IExclusiveRunnableUseCase : IFeatureRunnerUseCase, IExclusiveFeatureUseCase
    {
        bool IsCurrentFeatureAffected((FeatureName featureName, bool isStart, List<uint> deviceNumbers) args);
    }
}
