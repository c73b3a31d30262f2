/*
 * Holds a pointer to a native object built for a Device: the constructor allocates
 * nativeTypeAllocationBytes, passes the block and the device's native handle to Module1.iec and
 * keeps the returned pointer in userHintingFeature. Dispose() goes through an isDisposed guard
 * before PerformFinalizerDispose, while Dispose(false) calls it directly. TranslateStatusCode
 * folds native HintingFileResult codes into the smaller managed result set.
 */
using ManagedTDK.Interfaces;
using System;
using System.Runtime.InteropServices;
using tdk.features.user_assisted_hinting;

namespace ManagedTDK
{
    public partial class UserAssistedHintingManaged : IUserAssistedHinting, IDisposable
    {
        private Device device;

        private bool isDisposed = false;

        private unsafe UserAssistedHinting* userHintingFeature;
        public unsafe UserAssistedHintingManaged(Device dev)
        {
            
            this.device = dev;


            // The null check runs before any native allocation, so a null device throws without
            // leaving memory behind.
            if (device == null)
            {
                throw new NullReferenceException("Null device parameter.");
            }

            
                // Module1.delete below receives the same nativeTypeAllocationBytes, so the
                // allocation and release sizes stay matched.
                UserAssistedHinting* block = (UserAssistedHinting*)Module1.@new(nativeTypeAllocationBytes);
                
                UserAssistedHinting* constructed;
                try
                {

                    // A null block skips Module1.iec and leaves userHintingFeature null; no
                    // exception is raised for it.
                    if (block != null)
                    {

                        constructed = Module1.iec(block, device.getDevice()); // Call constructor.
                    }
                    else
                    {
                        constructed = null;
                    }
                }
                catch
                {

                    // If Module1.iec throws, the block goes back through Module1.delete and the
                    // exception is rethrown, leaving userHintingFeature unassigned.
                    Module1.delete(block, nativeTypeAllocationBytes); // Don't forget to delete.
                    throw;
                }
                this.userHintingFeature = constructed;
                GC.KeepAlive(this);
        }

        /// <summary>
        /// Only this path sets isDisposed, so repeated Dispose() calls reach
        /// PerformFinalizerDispose once.
        /// </summary>
        private void PerformManagedDispose()
        {
            if (!isDisposed)
            {
                PerformFinalizerDispose();
                isDisposed = true;
            }
        }

        /// <summary>
        /// out_of_order, overlapping and bad_input all become InvalidParameter, so callers cannot
        /// tell them apart; any value not listed falls to default and reports Success.
        /// </summary>
        private ManagedTDK.Interfaces.UserAssitedHintingFileResult TranslateStatusCode(HintingFileResult nativeResult)
        {
            
            switch (nativeResult)
            {
                case HintingFileResult.end_of_range:
                    return ManagedTDK.Interfaces.UserAssitedHintingFileResult.MetadataFull;
                case HintingFileResult.out_of_order:
                    return ManagedTDK.Interfaces.UserAssitedHintingFileResult.InvalidParameter;
                case HintingFileResult.overlapping:
                    return ManagedTDK.Interfaces.UserAssitedHintingFileResult.InvalidParameter;
                case HintingFileResult.access_failure:
                    return ManagedTDK.Interfaces.UserAssitedHintingFileResult.AccessDenied;
                case HintingFileResult.bad_input:
                    return ManagedTDK.Interfaces.UserAssitedHintingFileResult.InvalidParameter;
                case HintingFileResult.no_file:
                    return ManagedTDK.Interfaces.UserAssitedHintingFileResult.FileNotFound;
                case HintingFileResult.unknown_failure:
                    return ManagedTDK.Interfaces.UserAssitedHintingFileResult.UnknownError;
                default:
                    return ManagedTDK.Interfaces.UserAssitedHintingFileResult.Success;

            }
        }

        /// <summary>
        /// A false disposing argument bypasses the isDisposed guard and calls
        /// PerformFinalizerDispose directly.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                PerformManagedDispose();

            }
            else
            {
                PerformFinalizerDispose();
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            // Removes this object from finalization, so after an explicit Dispose the runtime runs
            // no finalizer for it.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);

        }
    }
}
