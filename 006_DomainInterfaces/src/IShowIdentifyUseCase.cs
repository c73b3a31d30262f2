/*
 * Returns the identify items read for one device number.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IShowIdentifyUseCase
    {
        List<IIdentifyItemEntity> PopulateIdentifyDevice(uint deviceNumber);
    }
}
