/*
 * Returns device numbers paired with runnable secure erase use cases as a list of named tuples.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IShowSecureEraseContainerUseCase
    {
        bool PopulateSecureEraseUseCases(out List<(uint deviceNumber, IExclusiveRunnableUseCase seUseCases)> secureEraseUseCases);
    }
}
