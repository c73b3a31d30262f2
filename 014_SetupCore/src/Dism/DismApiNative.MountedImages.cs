using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SetupCore.Dism;

internal partial class DismApiNative
{
    /// <summary>
    /// Reads the images DISM reports as mounted. The native array is copied out and then released
    /// with DismDelete, even if copying throws.
    /// </summary>
    public static IEnumerable<DismMountedImageInfo> GetMountedImages()
    {
        HandleResult(DismGetMountedImageInfo(out var mountedImageInfoPtr, out var count));

        var result = new List<DismMountedImageInfo>();
        try
        {
            var structSize = Marshal.SizeOf<DismMountedImageInfo>();
            for (var i = 0; i < count; i++)
            {
                result.Add(Marshal.PtrToStructure<DismMountedImageInfo>(IntPtr.Add(mountedImageInfoPtr, i * structSize)));
            }
        }
        finally
        {
            DismDelete(mountedImageInfoPtr);
        }

        return result;
    }
}
