/*
 * Visual states the clear write cache view can show, including restore and clean outcomes.
 */
namespace Presentation.Interfaces
{
    public enum ClearWriteCacheVisualStatus
    {
        ClearWriteCacheOn,
        InProgress,
        Restore,
        RestoreFailed,
        CleanInvalid,
        CleanFailed,
        CleanSuccess,
        Disabled
    }
}
