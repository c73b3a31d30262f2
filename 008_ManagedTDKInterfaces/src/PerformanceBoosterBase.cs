/*
 * Adds nothing to FeatureBase; it only gives this feature a distinct type.
 */
namespace ManagedTDK.Interfaces
{
    public abstract class PerformanceBoosterBase : FeatureBase
    {
    }
}
