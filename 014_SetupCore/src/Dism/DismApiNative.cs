/*
 * Wraps the native DISM library: P/Invoke declarations plus instance methods that call them and
 * turn each returned HRESULT into a DismException through HandleResult. On failure, HandleResult
 * also fetches DISM's own error text and frees the native buffer holding it. Mounting always
 * selects the image by index and opens it read-write. Unmounting either commits or discards
 * changes. Sessions are opened and closed through DismSessionNative rather than here.
 */
using SetupCore.Interfaces.Dism;
using SetupCore.Interfaces.Extensions;
using System;
using System.Runtime.InteropServices;

namespace SetupCore.Dism;

internal partial class DismApiNative
{
    /// <summary>
    /// Success code returned by DISM library
    /// </summary>
    private const uint S_OK = 0;

    /// <summary>
    /// Error code returned by shutdown function when it is called multiple times
    /// </summary>
    private const uint DISMAPI_E_DISMAPI_NOT_INITIALIZED = 0xC0040001;

    /// <summary>
    /// Shared with DismSessionNative, so both sets of imports bind the same library.
    /// </summary>
    public const string DismDllName = "dismapi.dll";

    /// <summary>
    /// Each import returns the raw HRESULT as uint so HandleResult can compare it with S_OK and put
    /// it in messages.
    /// </summary>
    [DllImport(DismDllName, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Error)]
    private static extern uint DismAddDriver(DismSessionNative session, string driverPath, [MarshalAs(UnmanagedType.Bool)] bool forceUnsigned);

    /// <summary>
    /// On success errorMessage points to a DISM-allocated string structure, which must be released
    /// with DismDelete.
    /// </summary>
    [DllImport(DismDllName, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Error)]
    private static extern uint DismGetLastErrorMessage(out IntPtr errorMessage);

    /// <summary>
    /// Outputs a pointer to DISM-allocated mounted-image entries together with their count.
    /// </summary>
    [DllImport(DismDllName, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Error)]
    private static extern uint DismGetMountedImageInfo(out IntPtr mountedImageInfo, out uint count);

    /// <summary>
    /// A null scratch directory is passed by Initialize, leaving the choice to DISM.
    /// </summary>
    [DllImport(DismDllName, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Error)]
    private static extern uint DismInitialize(DismLogLevel logLevel, string logFilePath, string scratchDirectory);

    [DllImport(DismDllName, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Error)]
    private static extern uint DismShutdown();

    /// <summary>
    /// imageName is only used when imageIdentifier selects by name; MountImage selects by index and
    /// passes null.
    /// </summary>
    [DllImport(DismDllName, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Error)]
    private static extern uint DismMountImage(string imageFilePath,
                                            string mountPath,
                                            uint imageIndex,
                                            string imageName,
                                            DismImageIdentifier imageIdentifier,
                                            DismMountMode flags,
                                            IntPtr cancelEvent,
                                            DismProgressCallback progress,
                                            IntPtr userData);

    /// <summary>
    /// flags carries a DismCommitImageFlag value chosen by UnmountImage; the progress callback may
    /// be null.
    /// </summary>
    [DllImport(DismDllName, CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.Error)]
    private static extern uint DismUnmountImage(string mountPath,
                                                uint flags,
                                                IntPtr cancelEvent,
                                                DismProgressCallback? progress,
                                                IntPtr userData);

    /// <summary>
    /// Mirrors the native string structure as a single Unicode string pointer, so PtrToStructure
    /// can marshal it into a managed string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    private struct DismString
    {
        public string Value;
    }

    /// <summary>
    /// Frees any structure DISM allocated, here the error-message buffer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Error)]
    [DllImport(DismDllName, CharSet = CharSet.Unicode)]
    private static extern uint DismDelete(IntPtr dismStructure);

    /// <summary>
    /// Wrapper for DISM shared library exception handling
    /// </summary>
    /// <param name="result">Result to handle</param>
    private static void HandleResult(uint result)
    {
        // The message is built before the check. Because of the X format, a result of
        // DISMAPI_E_DISMAPI_NOT_INITIALIZED would read "HResult: 0xC0040001".
        var genericErrorMessage = $"Error while executing DISM function. HResult: 0x{result:X}";
        if (result != S_OK)
        {
            var dismError = String.Empty;
            // If retrieving the error text itself fails, dismError stays empty and only the
            // HRESULT is reported.
            var getMessageResult = DismGetLastErrorMessage(out var errorMessagePtr);
            if (getMessageResult == S_OK)
            {
                try
                {
                    // An empty or null text leaves dismError empty; otherwise surrounding
                    // whitespace is trimmed.
                    var errorValue = Marshal.PtrToStructure<DismString>(errorMessagePtr).Value;

                    if (!String.IsNullOrEmpty(errorValue))
                    {
                        dismError = errorValue.Trim();
                    }
                }
                finally
                {
                    // Runs even if marshaling throws, so the native buffer is freed whenever it
                    // was obtained.
                    DismDelete(errorMessagePtr);
                }
            }

            if (String.IsNullOrEmpty(dismError))
            {
                // Without DISM text, the HRESULT is reinterpreted as a signed int and the matching
                // .NET exception is attached as the inner exception.
                throw new DismException(genericErrorMessage, Marshal.GetExceptionForHR((int)result));
            }

            // With DISM text the message becomes "<generic message>:<text>" and there is no inner
            // exception.
            throw new DismException($"{genericErrorMessage}:{dismError}");
        }
    }

    public void AddDriver(DismSessionNative session, string driverPath, bool forceUnsigned)
    {
        HandleResult(DismAddDriver(session, driverPath, forceUnsigned));
    }

    public void CloseSession(DismSessionNative session)
    {
        // Closing goes through the SafeHandle, which calls DismCloseSession in ReleaseHandle; no
        // HRESULT is checked here.
        session.Close();
    }

    public void Initialize(DismLogLevel logLevel, string logFilePath)
    {
        HandleResult(DismInitialize(logLevel, logFilePath, null));
    }

    public void Shutdown()
    {
        // Called from DismApi.Unload, which DriverInjector runs in a finally block even when
        // Initialize failed.
        var status = DismShutdown();

        // If multiple shutdown calls were made, ignore a non-0 exit result
        if (status == DISMAPI_E_DISMAPI_NOT_INITIALIZED)
        {
            // Mapping the not-initialized code to S_OK makes repeated or early shutdowns silent,
            // while any other code still throws.
            status = S_OK;
        }

        HandleResult(status);
    }

    public void MountImage(string imageFilePath, string mountPath, uint imageIndex, DismProgressCallback? progressCallback)
    {
        // Opens image index imageIndex read-write with no cancel event and no user data.
        HandleResult(DismMountImage(imageFilePath, mountPath, imageIndex, null, DismImageIdentifier.ImageIndex, DismMountMode.DismReadWrite, IntPtr.Zero, progressCallback, IntPtr.Zero));
    }

    public DismSessionNative OpenSession(string mountPath)
    {
        // The DISM session is opened by the DismSessionNative constructor.
        return new DismSessionNative(mountPath);
    }

    public void UnmountImage(string mountPath, bool commitChanges)
    {
        // Delegates with a null progress callback.
        UnmountImage(mountPath, commitChanges, null);
    }

    public void UnmountImage(string mountPath, bool commitChanges, DismProgressCallback? progressCallback)
    {
        // true maps to the Commit flag and false to Discard, so the same call either saves or
        // drops changes in the mounted image.
        uint flags = commitChanges ? (uint)DismCommitImageFlag.Commit : (uint)DismCommitImageFlag.Discard;

        HandleResult(DismUnmountImage(mountPath, flags, IntPtr.Zero, progressCallback, IntPtr.Zero));
    }
}
