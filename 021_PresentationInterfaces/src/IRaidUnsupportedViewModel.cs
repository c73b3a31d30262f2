/*
 * Exposes only whether RAID is supported, with no change notification.
 */
namespace Presentation.Interfaces
{
    public interface IRaidUnsupportedViewModel
    {
        bool IsRaidSupported { get; }
    }
}
