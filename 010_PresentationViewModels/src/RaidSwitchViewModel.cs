/*
 * Pairs a collapsed view model with a features view model for one RAID entry; both are required
 * and fixed at construction. It also carries an IsSelected flag that raises no change
 * notification.
 */
using Presentation.Interfaces;

namespace Presentation.ViewModels;

public class RaidSwitchViewModel : IRaidSwitchViewModel
{
    public RaidSwitchViewModel(IRaidCollapsedViewModel collapsedVm, IRaidFeaturesViewModel featuresVm)
    {
        ArgumentNullException.ThrowIfNull(collapsedVm, nameof(collapsedVm));
        ArgumentNullException.ThrowIfNull(featuresVm, nameof(featuresVm));

        RaidCollapsedVm = collapsedVm;
        RaidFeaturesVm = featuresVm;
    }

    public IRaidCollapsedViewModel RaidCollapsedVm { get; }

    public IRaidFeaturesViewModel RaidFeaturesVm { get; }

    public bool IsSelected { get; set; }
}
