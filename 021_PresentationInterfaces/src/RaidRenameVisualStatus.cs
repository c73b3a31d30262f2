/*
 * States of the RAID rename view, from clear to error or warning.
 */
namespace Presentation.Interfaces
{
    public enum RaidRenameVisualStatus
    {
        Clear,
        Ready,
        CheckFailed,
        Error,
        Warning
    }
}
