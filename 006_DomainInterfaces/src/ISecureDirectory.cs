/*
 * Disposable object exposing a directory path through SecurePath.
 */
using System;

namespace Domain.Interfaces
{
    public interface ISecureDirectory : IDisposable
    {
        string SecurePath { get; }
    }
}
