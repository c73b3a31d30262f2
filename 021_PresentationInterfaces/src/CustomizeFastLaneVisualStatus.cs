/*
 * Customized FastLane view states, including disabled by another exclusive feature or not
 * supported.
 */
namespace Presentation.Interfaces
{
    public enum CustomizeFastLaneVisualStatus
    {
        DefaultStandby,
        Idle,
        ActiveOn,
        InProgress,
        CflRunned,
        Disabled,
        DisabledBecauseOtherExclusiveFeature,
        CFLNotSupported
    }
}
