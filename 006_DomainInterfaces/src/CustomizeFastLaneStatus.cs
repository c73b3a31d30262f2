/*
 * States of the customize feature; Failed carries the FailedToEnable localization key rather than
 * a key of its own.
 */
namespace Domain.Interfaces
{
    public enum CustomizeFastLaneStatus
    {
        Enabled,
        Disabled,
        [Localization("FailedToEnable")] Failed,
        Shifting,
        Unknown,
        CompletedSuccessfully
    }
}
