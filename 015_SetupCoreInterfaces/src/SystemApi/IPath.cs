/*
 * Path string helpers: combine paths, split out the directory, root, name, bare name or extension,
 * and get the temp, random-file or full path.
 */
namespace SetupCore.Interfaces.SystemApi
{
    public interface IPath
    {
        string Combine(params string[] paths);

        string GetDirectoryName(string path);

        string GetTempPath();

        string GetPathRoot(string path);

        string GetRandomFileName();

        string GetFullPath(string path);

        string GetFileName(string path);

        string GetFileNameWithoutExtension(string path);

        string GetExtension(string path);
    }
}
