/*
 * Reads the Host Memory Buffer feature through the toolkit once at construction and again on each
 * execute, always on the caller's thread. read fills CanEnable, the enabled flag and the size from
 * one native call, and execute turns that call's status into Pass or Fail.
 */
using System;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>Reads the drive's Host Memory Buffer feature: supported, enabled and its size in bytes.</summary>
    public partial class HostMemoryBuffer
    {
        public unsafe HostMemoryBuffer(Device device)
        {
            this.device = device;
            if (this.device == null)
            {
                throw new NullReferenceException("Null device parameter.");
            }

            this.IsCanceled = false;
            this.IsComplete = false;
            this.IsRunning = false;

            this.hmbFeature = tdk.features.nvme_features.NVMeFeature_HostMemoryBuffer.Create(device.getDevice());
            // Read here so the properties hold the drive's values as soon as the object exists.
            this.read();
        }

        ~HostMemoryBuffer()
        {
            Dispose(false);
        }

        /// <summary>Reads the feature again; runs on the caller's thread.</summary>
        public override void execute()
        {
            this.IsComplete = false;
            this.IsRunning = true;
            this.OnStarted();

            this.read();

            // Status is the one read just set, so it is not null here.
            this.Pass = this.Status.IsSuccess;
            this.Fail = !this.Pass;
            this.IsRunning = false;
            this.IsComplete = true;
            this.OnStopped();
        }

        private unsafe void read()
        {
            var status = new Status();
            bool supported, isEnabled;
            uint bytes;
            // The three values are stored below even when status reports failure.
            hmbFeature->Get(status.getStatus(), &supported, &isEnabled, &bytes);
            this.CanEnable = supported;
            this.enabled = isEnabled;
            this.size = bytes;
            this.Status = status;
        }

        private unsafe void onFinalize()
        {
            if (hmbFeature != null)
            {
                tdk.features.nvme_features.NVMeFeature_HostMemoryBuffer.Destroy(hmbFeature);
                // Set to null afterwards, so a repeat call does nothing.
                hmbFeature = null;
            }
        }
    }
}
