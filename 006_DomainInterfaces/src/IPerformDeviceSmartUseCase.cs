/*
 * Reads the SMART entry list for one device number.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IPerformDeviceSmartUseCase
    {
        List<ISmartEntity> GetDeviceSmartList(uint deviceNumber);
    }
}
