/*
 * Outcome of a feature run: canceled and passed flags plus a numeric status category and code.
 */
namespace Domain.Interfaces
{
    public interface IFeatureResult
    {
        bool IsCanceled { get; }
        bool IsPassed { get; }
        int StatusCategory { get; }
        int StatusCode { get; }
    }
}
