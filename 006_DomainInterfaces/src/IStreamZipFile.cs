/*
 * Creates a zip file from a directory, filtered by a search pattern.
 */
namespace Domain.Interfaces
{
    public interface IStreamZipFile
    {
        void CreateFromDirectory(string sourceDirectoryName, string zipFilePath, string searchPattern);
    }
}
