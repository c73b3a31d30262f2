/*
 * A disposable file handle that exposes only its path string.
 */
using SetupCore.Interfaces.SystemApi;
using System;

namespace SetupCore.Interfaces
{
    public interface ISecureFile : IDisposable
    {
        string SecurePath { get; }

    }
}
