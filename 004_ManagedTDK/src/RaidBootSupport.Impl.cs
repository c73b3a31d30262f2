/*
 * Controls booting from a RAID volume through one native boot-support object that has no device
 * attached. Each method fills a fresh Status from a single native call and returns it. onFinalize
 * frees the native object.
 */
using System;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>Booting from a RAID volume: a change takes effect after a reboot, and Rollback takes it back before then.</summary>
    public partial class RaidBootSupport
    {
        /// <summary>
        /// These are the native state values that SetState receives from Enable and Disable.
        /// </summary>
        private const int enabledState = 1;
        private const int disabledState = 2;

        public unsafe RaidBootSupport()
        {
            this.bootSupport = tdk.features.raid.Raid_BootSupport.Create();
        }

        ~RaidBootSupport()
        {
            Dispose(false);
        }

        public unsafe StatusBase CanRun()
        {
            var status = new Status();
            bootSupport->CanRun(status.getStatus());
            return status;
        }

        public unsafe StatusBase Enable()
        {
            var status = new Status();
            bootSupport->SetState(status.getStatus(), enabledState);
            return status;
        }

        public unsafe StatusBase Disable()
        {
            var status = new Status();
            bootSupport->SetState(status.getStatus(), disabledState);
            return status;
        }

        public unsafe StatusBase Rollback()
        {
            var status = new Status();
            bootSupport->Rollback(status.getStatus());
            return status;
        }

        public unsafe StatusBase GetState(ref RaidBootSupportState state)
        {
            var status = new Status();
            int native = bootSupport->GetState(status.getStatus());
            // On failure the state reads NotSupported whatever the native call returned. On
            // success the native integer is cast without a range check.
            state = status.IsSuccess ? (RaidBootSupportState)native : RaidBootSupportState.NotSupported;
            return status;
        }

        private unsafe void onFinalize()
        {
            if (bootSupport != null)
            {
                // Setting the pointer to null makes a second call do nothing.
                tdk.features.raid.Raid_BootSupport.Destroy(bootSupport);
                bootSupport = null;
            }
        }
    }
}
