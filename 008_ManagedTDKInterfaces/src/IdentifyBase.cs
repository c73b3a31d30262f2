/*
 * Identify feature whose subclasses expose device details as DeviceInformationItem entries.
 */
using System.Collections.Generic;

namespace ManagedTDK.Interfaces
{
    public abstract class IdentifyBase : FeatureBase
    {
        public abstract List<DeviceInformationItem> DeviceInformationItems { get; }
    }
}
