/*
 * Implements IPath by forwarding each call to System.IO.Path without changing arguments or
 * results.
 */
using System.IO;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.SystemApi
{
    public class PathWrapper : IPath
    {
        public string Combine(params string[] paths)
        {
            // A rooted segment discards everything before it, so Combine("a", "C:\\b") gives
            // "C:\\b".
            return Path.Combine(paths);
        }

        public string GetDirectoryName(string path)
        {
            // Returns null for a root path.
            return Path.GetDirectoryName(path);
        }

        public string GetTempPath()
        {
            return Path.GetTempPath();
        }
        
        public string GetPathRoot(string path)
        {
            return Path.GetPathRoot(path);
        }

        public string GetRandomFileName()
        {
            // Returns a random name only; unlike Path.GetTempFileName, it creates nothing on disk.
            return Path.GetRandomFileName();
        }

        public string GetFullPath(string path)
        {
            // Resolves relative paths against the process's current directory.
            return Path.GetFullPath(path);
        }

        public string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        public string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        public string GetExtension(string path)
        {
            // The result includes the leading dot, or is empty when the path has no extension.
            return Path.GetExtension(path);
        }
    }
}
