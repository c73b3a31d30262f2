using Domain.Interfaces;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// The host memory cache (fast lane) of one drive.
    /// </summary>
    public interface IFastLaneDataProvider
    {
        bool IsFastLaneSupported();
        bool IsFastLaneEnabled();
        FastLaneStatus GetFastLaneStatus();
        void Enable();
        void Disable();
    }
}
