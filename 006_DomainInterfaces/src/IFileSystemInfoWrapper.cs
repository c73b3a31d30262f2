/*
 * Existence, attributes and extension of a file-system entry, with its file details through
 * IFileInfoWrapper.
 */
using System.IO;

namespace Domain.Interfaces
{
    public interface IFileSystemInfoWrapper
    {
        bool Exists { get; }
        FileAttributes Attributes { get; }
        IFileInfoWrapper FileInfoWrapper { get; }
        string Extenstion { get; }
    }
}
