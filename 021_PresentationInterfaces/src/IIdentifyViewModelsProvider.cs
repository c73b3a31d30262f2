/*
 * Supplies identify view models keyed by a uint number.
 */
using System.Collections.Generic;

namespace Presentation.Interfaces
{
    public interface IIdentifyViewModelsProvider
    {
        IDictionary<uint, IIdentifyViewModel> GetIdentifyViewModels();
    }
}
