using System;
using System.Runtime.InteropServices;

namespace ManagedTDK
{
    /// <summary>Called by the toolkit with the context it was given and the progress in percent.</summary>
    internal unsafe delegate void ProgressDelegate(void* callingClass, byte progress);

    /// <summary>Called by the toolkit with the context it was given; true stops the operation.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe delegate bool IsCanceledDelegate(void* callingClass);

    /// <summary>
    /// Native context handed to the toolkit with a callback: it holds a handle to the managed
    /// feature, so the static callbacks find their object.
    /// </summary>
    internal struct FirmwareUpdateCallbackTarget
    {
        private IntPtr handle;

        public static unsafe FirmwareUpdateCallbackTarget* Create(FirmwareUpdate target)
        {
            var block = (FirmwareUpdateCallbackTarget*)NativeMemory.AllocZeroed((nuint)sizeof(FirmwareUpdateCallbackTarget));
            block->handle = GCHandle.ToIntPtr(GCHandle.Alloc(target));
            return block;
        }

        public static unsafe void Destroy(FirmwareUpdateCallbackTarget* block)
        {
            GCHandle.FromIntPtr(block->handle).Free();
            NativeMemory.Free(block);
        }

        public FirmwareUpdate GetTarget()
        {
            return (FirmwareUpdate)GCHandle.FromIntPtr(handle).Target;
        }
    }

    internal struct OptimizerCallbackTarget
    {
        private IntPtr handle;

        public static unsafe OptimizerCallbackTarget* Create(Optimizer target)
        {
            var block = (OptimizerCallbackTarget*)NativeMemory.AllocZeroed((nuint)sizeof(OptimizerCallbackTarget));
            block->handle = GCHandle.ToIntPtr(GCHandle.Alloc(target));
            return block;
        }

        public static unsafe void Destroy(OptimizerCallbackTarget* block)
        {
            GCHandle.FromIntPtr(block->handle).Free();
            NativeMemory.Free(block);
        }

        public Optimizer GetTarget()
        {
            return (Optimizer)GCHandle.FromIntPtr(handle).Target;
        }
    }

    internal struct SecureEraseCallbackTarget
    {
        private IntPtr handle;

        public static unsafe SecureEraseCallbackTarget* Create(SecureErase target)
        {
            var block = (SecureEraseCallbackTarget*)NativeMemory.AllocZeroed((nuint)sizeof(SecureEraseCallbackTarget));
            block->handle = GCHandle.ToIntPtr(GCHandle.Alloc(target));
            return block;
        }

        public static unsafe void Destroy(SecureEraseCallbackTarget* block)
        {
            GCHandle.FromIntPtr(block->handle).Free();
            NativeMemory.Free(block);
        }

        public SecureErase GetTarget()
        {
            return (SecureErase)GCHandle.FromIntPtr(handle).Target;
        }
    }
}
