/*
 * Holds the SMART entries collected for one device number.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IDriveSmartsEntity
    {
        List<ISmartEntity> Smarts { get; }
        uint DeviceNumber { get; }
    }
}
