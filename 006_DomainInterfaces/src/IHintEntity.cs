/*
 * A file or folder hint: path, name, extension and size.
 */
namespace Domain.Interfaces
{
    public interface IHintEntity
    {
        bool IsFolder { get; }
        string Path { get; }
        long Size { get; }
        string Name { get; }
        string Extenstion { get; }
    }
}
