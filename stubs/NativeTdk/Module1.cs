// Stand-in for the native drive toolkit's exported helpers (C++ operator new/delete, in-place
// constructors and std::any's destructor) that ManagedTDK calls through Module1. Not the toolkit itself.
using System.Runtime.InteropServices;

public static unsafe class Module1
{
    /// <summary>operator new: a zeroed block of the given size.</summary>
    public static void* @new(ulong size)
    {
        return NativeMemory.AllocZeroed((nuint)size);
    }

    /// <summary>Sized operator delete.</summary>
    public static void delete(void* block, ulong size)
    {
        NativeMemory.Free(block);
    }

    /// <summary>std::any destructor: the stand-in stores nothing in an any, so nothing is released.</summary>
    public static void hej(void* instance)
    {
    }

    /// <summary>UserAssistedHinting constructor, run in place on a block from @new.</summary>
    public static tdk.features.user_assisted_hinting.UserAssistedHinting* iec(tdk.features.user_assisted_hinting.UserAssistedHinting* self, tdk.core.Device* device)
    {
        self->Construct(device);
        return self;
    }

    /// <summary>UserOverProvisioning constructor, run in place on a block from @new.</summary>
    public static tdk.features.user_overprovisioning.UserOverProvisioning* ieh(tdk.features.user_overprovisioning.UserOverProvisioning* self, tdk.core.Device* device)
    {
        self->Construct(device);
        return self;
    }
}
