/*
 * File operations behind an interface: copy with an overwrite flag, and create a stream with a
 * buffer size, options and FileSecurity. It also deletes, moves and checks files, reads lines,
 * extracts a zip archive and opens a stream with a mode, access and share.
 */
using System.IO;
using System.Security.AccessControl;

namespace SetupCore.Interfaces.SystemApi
{
    public interface IFile
    {
        void Copy(string sourceFileName, string destFileName, bool overwrite);

        FileStream Create(string path, int bufferSize, FileOptions options, FileSecurity fileSecurity);

        void Delete(string path);

        void Move(string path, string newFileName);

        bool Exists(string path);

        string[] ReadAllLines(string path);

        void ExtractFromZip(string archiverFileName, string destinationPath);

        Stream OpenStream(string path, FileMode mode, FileAccess access, FileShare share);
    }
}
