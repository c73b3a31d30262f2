/*
 * Builds a runnable clear write cache use case for each device number, returned through an out
 * dictionary.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IShowClearWriteCacheUseCase
    {
        bool PopulateClearWriteCacheUseCases(out Dictionary<uint, IExclusiveRunnableUseCase> clearWriteCacheUseCases);
    }
}
