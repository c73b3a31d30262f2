/*
 * Returns, for each device number, trim scheduling data and a runnable trim use case.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IShowTrimUseCase
    {
        bool PopulateTrimUseCases(out List<(uint deviceNumber, ITrimEntity trimEntity, IExclusiveRunnableUseCase trimUseCase)> trimUseCases);
    }
}
