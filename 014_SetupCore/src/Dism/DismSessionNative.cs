/*
 * SafeHandle for a native DISM session. The constructor opens a session for an image path and
 * stores the returned handle, and the runtime calls ReleaseHandle once to close it.
 */
using Microsoft.Win32.SafeHandles;
using SetupCore.Interfaces.Dism;
using System;
using System.Runtime.InteropServices;

namespace SetupCore.Dism;

public class DismSessionNative : SafeHandleZeroOrMinusOneIsInvalid, IDismSessionNative
{
    [DllImport(DismApiNative.DismDllName, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Error)]
    private static extern int DismCloseSession(IntPtr session);

    [DllImport(DismApiNative.DismDllName, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Error)]
    private static extern int DismOpenSession(string imagePath, string windowsDirectory, string systemDrive, out IntPtr session);

    public DismSessionNative(string imagePath) : base(true)
    {
        // The return code is not checked. The session pointer is stored as returned.
        DismOpenSession(imagePath, null, null, out var session);
        SetHandle(session);
    }

    protected override bool ReleaseHandle()
    {
        // An invalid handle counts as released; otherwise release succeeds when DismCloseSession
        // returns zero.
        return IsInvalid || DismCloseSession(this.DangerousGetHandle()) == 0;
    }
}
