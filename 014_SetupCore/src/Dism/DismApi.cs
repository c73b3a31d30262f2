/*
 * Public DISM entry point that forwards each call to one DismApiNative instance it creates.
 * Sessions are handed out as IDismSession wrappers around a DismSessionNative. Methods that take a
 * session unwrap it again and reject any session whose native part is of another type.
 * DriverInjector calls Initialize before mounting or opening sessions and calls Unload last, so
 * every other call here falls between those two.
 */
using SetupCore.Interfaces.Dism;
using SetupCore.Interfaces.Extensions;
using System.Collections.Generic;

namespace SetupCore.Dism;

public class DismApi : IDismApi
{
    private DismApiNative _dismApiNative;

    public DismApi()
    {
        _dismApiNative = new DismApiNative();
    }

    /// <summary>
    /// Both arguments are null-checked before GetNative is called on the session.
    /// </summary>
    public void AddDriver(IDismSession session, string driverPath, bool forceUnsigned)
    {
        session.ThrowOnNull(nameof(session));
        driverPath.ThrowOnNull(nameof(driverPath));

        // Check for correctness of passed interface -
        // this class creates instance of IDismSession object and must know what it is
        if (session.GetNative() is DismSessionNative native)
        {
            // The driver is added to the image behind this session; forceUnsigned is passed
            // through unchanged.
            _dismApiNative.AddDriver(native, driverPath, forceUnsigned);
        }
        else
        {
            throw new DismException("Incompatible session provided");
        }
    }

    /// <summary>
    /// Unlike AddDriver there is no null check, so a null session fails at the GetNative call
    /// itself.
    /// </summary>
    public void CloseSession(IDismSession session)
    {
        // Check for correctness of passed interface -
        // this class creates instance of IDismSession object and must know what it is
        if (session.GetNative() is DismSessionNative native)
        {
            _dismApiNative.CloseSession(native);
        }
        else
        {
            throw new DismException("Incompatible session provided");
        }
    }

    public void Initialize(DismLogLevel logLevel, string logFilePath)
    {
        _dismApiNative.Initialize(logLevel, logFilePath);
    }

    public void Unload()
    {
        _dismApiNative.Shutdown();
    }

    /// <summary>
    /// The progress callback may be null; it is passed straight to the native mount call.
    /// </summary>
    public void MountImage(string imageFilePath, string mountPath, uint imageIndex, DismProgressCallback? progressCallback)
    {
        _dismApiNative.MountImage(imageFilePath, mountPath, imageIndex, progressCallback);
    }

    public IDismSession OpenSession(string mountPath)
    {
        // The native session is opened inside DismSessionNative's constructor, and the result is
        // wrapped so callers only see the interface.
        return new DismSession(_dismApiNative.OpenSession(mountPath));
    }

    public void UnmountImage(string mountPath, bool commitChanges)
    {
        _dismApiNative.UnmountImage(mountPath, commitChanges);
    }

    /// <summary>
    /// Same as the two-argument overload, but reports unmount progress through the callback.
    /// </summary>
    public void UnmountImage(string mountPath, bool commitChanges, DismProgressCallback? progressCallback)
    {
        _dismApiNative.UnmountImage(mountPath, commitChanges, progressCallback);
    }

    /// <summary>
    /// This is static because it needs no instance state. DriverInjector calls it without holding a
    /// DismApi to find images left mounted in a folder.
    /// </summary>
    public static IEnumerable<DismMountedImageInfo> GetMountedImages()
    {
        return DismApiNative.GetMountedImages();
    }
}
