/*
 * Groups the SMART entries read for one drive with that drive's device number; Smarts is the
 * caller's list itself.
 */
using System.Collections.Generic;
using Domain.Interfaces;

namespace Domain.Entities
{
    public class DriveSmartsEntity : IDriveSmartsEntity
    {
        public DriveSmartsEntity(List<ISmartEntity> smarts, uint deviceNumber)
        {
            Smarts = smarts;
            DeviceNumber = deviceNumber;
        }

        public List<ISmartEntity> Smarts { get; }
        public uint DeviceNumber { get; }
    }
}
