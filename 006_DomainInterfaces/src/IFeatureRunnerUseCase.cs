/*
 * Runs a feature asynchronously with an update interval, reports progress percent and a final
 * IFeatureResult through events, and can be canceled; CanEnable is exposed alongside.
 */
using System;
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IFeatureRunnerUseCase
    {
        Task RunAsync(int updateInterval);
        event FinalResultEventHandler RunCompleted;
        event EventHandler<int> PercentUpdated;
        bool CanEnable { get; }
        Task Cancel(int updateInterval);

        public delegate void FinalResultEventHandler(object sender, IFeatureResult result);
    }
}
