/*
 * Wraps a native drive self-test object and turns its raw byte codes for test type and result into
 * the managed enums of DeviceSelfTestBase. A BackgroundWorker may run the test, and the owning
 * device and chosen test type are kept beside the native pointer. Dispose() runs the guarded
 * managed path once and suppresses finalization. The finalizer path calls onFinalize directly,
 * without the guard.
 */
using System;
using System.ComponentModel;
using ManagedTDK.Interfaces;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace ManagedTDK
{
    public partial class DeviceSelfTest : DeviceSelfTestBase, IDisposable
    {
        private bool isDisposed = false;
        /// <summary>
        /// Raw pointer into native memory, which the garbage collector does not track.
        /// </summary>
        private unsafe tdk.features.drive_self_test.DriveSelfTest* driveSelfTest;
        private BackgroundWorker worker;

        private ManagedTDK.Device device;
        private Interfaces.DeviceSelfTestBase.TypeEnum selfTestType;

        /// <summary>
        /// Converts between managed code enums and native TDK enums
        /// </summary>
        /// <param name="value">The native value to be converted.</param>
        /// <returns>The managed code equivalent value.</returns>
        private DeviceSelfTestBase.TypeEnum ConvertTestTypeEnum(byte value)
        {
            // Known codes map one to one. Any other byte, for example 3 or 15, gives Unknown
            // instead of throwing.
            switch (value)
            {
                case 1: return DeviceSelfTestBase.TypeEnum.Short;
                case 2: return DeviceSelfTestBase.TypeEnum.Extended;
                case 14: return DeviceSelfTestBase.TypeEnum.VendorSpecific;
                default: return DeviceSelfTestBase.TypeEnum.Unknown;
            }
        }

        private DeviceSelfTestBase.ResultEnum ConvertResultEnum(byte value)
        {
            // Codes 0 through 9 and 15 are recognised. A value such as 12 returns Unknown.
            switch (value)
            {
                case 0: return DeviceSelfTestBase.ResultEnum.NoErrors;
                case 1: return DeviceSelfTestBase.ResultEnum.AbortedCommand;
                case 2: return DeviceSelfTestBase.ResultEnum.AbortedControllerReset;
                case 3: return DeviceSelfTestBase.ResultEnum.AbortedRemovalNs;
                case 4: return DeviceSelfTestBase.ResultEnum.AbortedFormatNvme;
                case 5: return DeviceSelfTestBase.ResultEnum.TestError;
                case 6: return DeviceSelfTestBase.ResultEnum.FailedUnknownSegment;
                case 7: return DeviceSelfTestBase.ResultEnum.FailedSegment;
                case 8: return DeviceSelfTestBase.ResultEnum.AbortedUnknown;
                case 9: return DeviceSelfTestBase.ResultEnum.AbortedSanitize;
                case 15: return DeviceSelfTestBase.ResultEnum.EntryNotUsed;
                default: return DeviceSelfTestBase.ResultEnum.Unknown;
            }
        }

        #region IDisposable Support
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // disposing is true only when called from Dispose(). The false branch skips onDispose,
            // so the worker is not touched and isDisposed stays unchanged.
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
            // Stops the finalizer from calling onFinalize again after Dispose has already done so.
            GC.SuppressFinalize(this);
            // Keeps this object reachable until this point, so the finalizer cannot start while
            // Dispose(true) is still running.
            GC.KeepAlive(this);
        }

        private void onDispose()
        {
            // Only the first call disposes the worker and reaches onFinalize, so repeated Dispose
            // calls do nothing more.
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
    }
}
