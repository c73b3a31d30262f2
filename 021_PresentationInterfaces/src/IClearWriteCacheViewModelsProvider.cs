/*
 * Supplies clear write cache view models keyed by uint; the result may be null, as its type
 * allows.
 */
using System.Collections.Generic;

namespace Presentation.Interfaces
{
    public interface IClearWriteCacheViewModelsProvider
    {
        IDictionary<uint, IClearWriteCacheViewModel>? GetClearWriteCacheViewModels();
    }
}
