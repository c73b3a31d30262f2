/*
 * Exposes a fixed list of two unsupported reasons, chip and disk type, together with an
 * IsRaidSupported flag set to true; the constructor is the only place either one is set.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;

public class RaidUnsupportedViewModel : IRaidUnsupportedViewModel
{
    public RaidUnsupportedViewModel()
    {
        UnsupportedReasons = new List<RaidUnsupportedReason>
        {
            RaidUnsupportedReason.ChipUnsupported,
            RaidUnsupportedReason.DiskTypeUnsupported
        };

        IsRaidSupported = true;
    }

    public bool IsRaidSupported { get; private set; }

    public IEnumerable<RaidUnsupportedReason> UnsupportedReasons { get; private set; }
}
