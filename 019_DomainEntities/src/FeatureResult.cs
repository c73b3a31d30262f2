/*
 * Immutable outcome of a feature run: passed and canceled flags plus a status category and status
 * code kept as plain integers, whose meaning is set by the code that builds it.
 */
using Domain.Interfaces;

namespace Domain.Entities
{
    public class FeatureResult : IFeatureResult
    {
        public FeatureResult(bool isPassed, bool isCanceled, int statusCategory, int statusCode)
        {
            IsPassed = isPassed;
            IsCanceled = isCanceled;
            StatusCategory = statusCategory;
            StatusCode = statusCode;
        }

        public bool IsCanceled { get; }
        public bool IsPassed { get; }
        public int StatusCategory { get; }
        public int StatusCode { get; }
    }
}
