/*
 * Disposable IDismSession wrapper around a DismSessionNative handle, created by
 * DismApi.OpenSession and unwrapped through GetNative. Dispose releases the handle once. Close
 * closes it without marking the wrapper disposed.
 */
using SetupCore.Interfaces.Dism;
using System;

namespace SetupCore.Dism;

public class DismSession : IDismSession
{
    /// <summary>
    /// Guards Dispose so the native handle is disposed at most once per wrapper.
    /// </summary>
    private bool disposedValue;

    /// <summary>
    /// Native Dism Session
    /// </summary>
    private DismSessionNative _dismSessionNative;

    public DismSession(string mountPath)
    {
        _dismSessionNative = new DismSessionNative(mountPath);
    }

    public DismSession(DismSessionNative dismSessionNative)
    {
        _dismSessionNative = dismSessionNative;
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                _dismSessionNative.Dispose();
            }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    public void Close()
    {
        // The null-conditional call makes Close a no-op when no native session was set.
        _dismSessionNative?.Close();
    }

    public IDismSessionNative GetNative()
    {
        return _dismSessionNative;
    }
}
