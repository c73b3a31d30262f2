/*
 * Maps device numbers to fast lane use cases through an out dictionary.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IShowFastLaneContainerUseCase
    {
        bool PopulateFastLaneDevices(out Dictionary<uint, IPerformFastLaneUseCase> fastLaneUseCases);
    }
}
