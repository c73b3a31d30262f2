using System;
using System.Security.Permissions;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    public partial class HostMemoryCache : IHostMemoryCache
    {
        // Private fields
        private ManagedTDK.Device device;
        private bool isDisposed = false;

        // The cost to run Host Memory Cache
        StatusBase canEnableStatus;

        // IHMC::CanRun()
        // Inputs: N/A
        // Outputs: result - information if HMC can be enabled
        // Description: Get HMC feature info and return the capabilities and state to the caller.
        public virtual StatusBase CanRun()
        {
            // This returns the status stored earlier and queries nothing, so it reflects the state
            // at the time it was stored.
            return canEnableStatus;
        }

        // IHMC::Enable()
        // Inputs: N/A
        // Outputs: result - information if SetState call was successful
        // Description: Set HMC state and return the status to the caller.
        public virtual StatusBase Enable()
        {
            // Enable and Disable both go through SetState, so they report success and failure the
            // same way.
            return SetState(true);
        }

        // IHMC::Disable()
        // Inputs: N/A
        // Outputs: result - information if SetState call was successful
        // Description: Set HMC state and return the status to the caller.
        public virtual StatusBase Disable()
        {
            return SetState(false);
        }
    }
}
