/*
 * Pairs a volume's collapsed and features view models with a settable selection flag.
 */
namespace Presentation.Interfaces
{
    public interface IRaidSwitchViewModel
    {
        IRaidCollapsedViewModel RaidCollapsedVm { get; }
        IRaidFeaturesViewModel RaidFeaturesVm { get; }
        bool IsSelected { get; set; }
    }
}
