/*
 * Maps each device number to its customize entity and to the use case that acts on it.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IShowCustomizeFastLaneUseCase
    {
        bool PopulateCustomizeFastLaneData(out Dictionary<uint, (ICustomizeFastLaneEntity, IPerformCustomizeFastLaneUseCase)> customizeFastLaneData);
    }
}
