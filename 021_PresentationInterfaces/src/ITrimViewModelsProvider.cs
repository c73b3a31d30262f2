/*
 * Supplies trim view models keyed by a uint.
 */
using System.Collections.Generic;

namespace Presentation.Interfaces
{
    public interface ITrimViewModelsProvider
    {
        IDictionary<uint, ITrimViewModel> GetTrimViewModels();
    }
}
