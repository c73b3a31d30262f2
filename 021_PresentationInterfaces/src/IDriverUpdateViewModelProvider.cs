/*
 * Supplies driver update view models in a dictionary keyed by uint.
 */
using System.Collections.Generic;

namespace Presentation.Interfaces
{
    public interface IDriverUpdateViewModelProvider
    {
        IDictionary<uint, IDriverUpdateViewModel> GetDriverUpdateViewModels();
    }
}
