/*
 * Disposable object exposing a file path through SecurePath.
 */
using System;

namespace Domain.Interfaces
{
    public interface ISecureFile : IDisposable
    {
        string SecurePath { get; }
    }
}
