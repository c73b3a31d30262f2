/*
 * Writes an embedded resource to a file path, synchronously or asynchronously, lists resources as
 * strings, and reads a named resource into a string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Interfaces.EmbeddedResource
{
    public interface IEmbeddedResourceExtractor
    {
        void ExtractToFile(IEmbeddedResource resource, string filePath);

        Task ExtractToFileAsync(IEmbeddedResource resource, string filePath);

        IEnumerable<string> GetEnumerableResources();

        Task<string> ExtractToString(string resourceName);
    }
}
