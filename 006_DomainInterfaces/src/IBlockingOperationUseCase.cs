/*
 * Wraps a task-returning operation under the feature named by CurrentFeatureName and returns a
 * task of the same result type; IsCurrentFeatureAffected takes the same feature, start flag and
 * device list tuple that ExclusiveFeatureStatusChanged carries.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IBlockingOperationUseCase : IExclusiveFeatureUseCase
    {
        FeatureName CurrentFeatureName { get; }
        Task<T> RunBlockingOperationAsync<T>(Func<Task<T>> blockingOperation);
        bool IsCurrentFeatureAffected((FeatureName featureName, bool isStart, List<uint> deviceNumbers) args);
    }
}
