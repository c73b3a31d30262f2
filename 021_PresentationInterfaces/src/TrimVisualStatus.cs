/*
 * States of the trim view, from not started through canceled to blocked.
 */
namespace Presentation.Interfaces
{
    public enum TrimVisualStatus
    {
        NotStarted,
        InProgress,
        Success,
        Failure,
        Canceled,
        ManuallyCanceled,
        BlockedBy
    }
}
