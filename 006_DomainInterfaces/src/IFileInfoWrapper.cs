/*
 * Name, containing directory name and size of one file.
 */
namespace Domain.Interfaces
{
    public interface IFileInfoWrapper
    {
        string FileName { get; }
        string DirectoryName { get; }
        long FileSize { get; }
    }
}
