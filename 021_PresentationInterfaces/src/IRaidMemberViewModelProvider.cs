/*
 * Supplies the list of selectable drive view models for RAID membership.
 */
using System.Collections.Generic;

namespace Presentation.Interfaces
{
    public interface IRaidMemberViewModelProvider
    {
        List<ISelectableRaidMemberViewModel> GetRaidMemberViewModels();
    }
}
