/*
 * Describes a driver package by embedded resource, name, zip file name and path, with a read-only
 * IsExtracted flag.
 */
using Interfaces.EmbeddedResource;

namespace Interfaces.Repositories
{
    public interface IDriverPackage
    {
        IEmbeddedResource EmbeddedResource { get; }
        string Name { get; set; }
        string ZipFileName { get; set; }
        string Path { get; set; }

        bool IsExtracted { get; }
    }
}
