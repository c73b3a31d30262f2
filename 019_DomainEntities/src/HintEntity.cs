using Domain.Interfaces;

namespace Domain.Entities
{
    /// <summary>
    /// A pinned file or folder. Size is in bytes, -1 when the file could not be read.
    /// </summary>
    public class HintEntity : IHintEntity
    {
        public HintEntity(string path, bool isFolder, long size, string name, string extenstion)
        {
            Path = path;
            IsFolder = isFolder;
            Size = size;
            Name = name;
            Extenstion = extenstion;
        }

        public bool IsFolder { get; }
        public string Path { get; }
        public long Size { get; }
        public string Name { get; }
        public string Extenstion { get; }
    }
}
