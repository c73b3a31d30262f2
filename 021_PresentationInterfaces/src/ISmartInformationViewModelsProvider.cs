/*
 * Supplies Smart information view models keyed by a uint.
 */
using System.Collections.Generic;

namespace Presentation.Interfaces
{
    public interface ISmartInformationViewModelsProvider
    {
        IDictionary<uint, ISmartInformationViewModel> GetSmartInformationViewModels();
    }
}
