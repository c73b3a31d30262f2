/*
 * Reports the name of another running feature as a nullable FeatureName.
 */
namespace Domain.Interfaces
{
    public interface IExclusiveFeatureUseCase
    {
        FeatureName? OtherRunningFeatureName { get; }
    }
}
