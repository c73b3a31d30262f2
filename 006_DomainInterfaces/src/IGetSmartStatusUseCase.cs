/*
 * Computes a nullable SMART status for one entry and reads an optional available spare threshold
 * from a SMART list.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IGetSmartStatusUseCase
    {
        SmartStatus? GetSmartStatus(uint deviceNumber, ISmartEntity smartEntity, byte? availableSpareThreshold);
        byte? GetAvailableSpareTreshold(List<ISmartEntity> smartEntities);
    }
}
