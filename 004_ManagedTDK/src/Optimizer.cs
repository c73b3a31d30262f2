using System;
using System.ComponentModel;
using ManagedTDK.Interfaces;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace ManagedTDK
{
    public partial class Optimizer : OptimizerBase, IDisposable
    {
        private bool isDisposed = false;
        private unsafe tdk.features.trim.Trim* trim;
        private BackgroundWorker worker;

        private ManagedTDK.Device device;

        /// <summary>
        /// The method is called from unmanaged code
        /// Unsafe code is used to convert the context void* pointer to the instanced Optimizer
        /// after which the isCanceled member is returned, to determine if execution should continue
        /// </summary>
        /// <param name="callingClass">void* pointer to the callback target of the ManagedTDK.Optimizer</param>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private unsafe static bool isCanceled(void* callingClass)
        {
            // Native code calls this to decide whether to keep trimming. Because cancel only sets
            // IsCanceled, the trim stops at the next such check, not immediately.
            return ((OptimizerCallbackTarget*)callingClass)->GetTarget().IsCanceled;
        }

        /// <summary>
        /// Holding the progress delegate in a field keeps it reachable for as long as this object
        /// is. This matters while native code may still invoke it.
        /// </summary>
        private ProgressDelegate progressDelegate = null;

        /// <summary>
        /// The method is called from unmanaged code
        /// Unsafe code is used to convert the context void* pointer to the instanced Optimizer
        /// after which its Progress member is set
        /// </summary>
        /// <param name="callingClass">void* pointer to the callback target of the ManagedTDK.Optimizer</param>
        /// <param name="progress">byte which contains the current progress in percent, from the unmanaged trim class</param>
        private unsafe static void progressCallback(void* callingClass, byte progress)
        {
            ((OptimizerCallbackTarget*)callingClass)->GetTarget().Progress = (int)progress;
        }

        /// <summary>
        /// The cancel-check delegate is held for the same reason as the progress delegate: it must
        /// stay reachable while native code can call it.
        /// </summary>
        private IsCanceledDelegate canceledDelegate = null;

        #region IDisposable Support
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // When disposing, the worker is released too. Otherwise only the native trim state is
            // released.
            if (disposing)
            {
                onDispose();
            }
            else
            {
                onFinalize();
            }
        }
        public sealed override void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        private void onDispose()
        {
            // The guard releases the worker and native trim state once. Later Dispose calls do
            // nothing.
            if (!isDisposed)
            {
                if (worker != null)
                {
                    ((System.IDisposable)worker).Dispose();
                }

                onFinalize();

                isDisposed = true;
            }
        }
        #endregion

        #region ---- Abstract Members ----

        /// <summary>
        /// This only raises the flag that isCanceled reports back to native code.
        /// </summary>
        public override void cancel()
        {
            IsCanceled = true;
        }
        #endregion
    }
}
