/*
 * Feature view model that reports a nullable name of another running exclusive feature.
 */
using System.ComponentModel;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IExclusiveFeatureViewModel : INotifyPropertyChanged
    {
        FeatureName? OtherRunningFeatureName { get; }
    }
}
