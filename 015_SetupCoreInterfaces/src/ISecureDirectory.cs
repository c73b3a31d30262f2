/*
 * A disposable directory handle that exposes its path both as a string and as a DirectoryInfo.
 */
using System;
using System.IO;
using SetupCore.Interfaces.SystemApi;
using SetupCore.Interfaces.Inf;

namespace SetupCore.Interfaces
{
    public interface ISecureDirectory : IDisposable
    {
        string SecurePath { get; }

        DirectoryInfo DirectoryInfo { get; }

    }
}
