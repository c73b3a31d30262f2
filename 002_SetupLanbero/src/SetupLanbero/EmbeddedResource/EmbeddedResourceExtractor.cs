/*
 * Gives access to one assembly's manifest resources. It can list their names, copy one to a file
 * either directly or on the thread pool, or read one as text. Every read goes through
 * OpenResource, so a missing name throws a SetupException with the extraction error code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Interfaces.EmbeddedResource;
using SetupCore;
using SetupCore.Interfaces;

namespace SetupLanbero.EmbeddedResource
{
    /// <summary>
    /// Reads the manifest resources of one assembly: the setup's entry assembly unless another is
    /// given.
    /// </summary>
    public class EmbeddedResourceExtractor : IEmbeddedResourceExtractor
    {
        private readonly Assembly _assembly;

        /// <summary>
        /// Assembly.GetEntryAssembly can return null, for example when the process was not started
        /// from a managed executable; the other constructor turns that into a SetupException.
        /// </summary>
        public EmbeddedResourceExtractor()
            : this(Assembly.GetEntryAssembly())
        {
        }

        public EmbeddedResourceExtractor(Assembly assembly)
        {
            _assembly = assembly ?? throw new SetupException(
                InternalErrorCode.EmbeddedResourceExtractor_UnableToGetEntryAssembly,
                "Unable to get the assembly holding the embedded resources");
        }

        public IEnumerable<string> GetEnumerableResources()
        {
            return _assembly.GetManifestResourceNames();
        }

        public void ExtractToFile(IEmbeddedResource resource, string filePath)
        {
            try
            {
                // The resource is opened before the file is created, so a missing resource leaves
                // no empty file behind; File.Create overwrites an existing file.
                using var source = OpenResource(resource.Name);
                using var destination = File.Create(filePath);
                source.CopyTo(destination);
            }
            catch (Exception ex) when (ex is not SetupException)
            {
                // The filter lets SetupExceptions from OpenResource pass unchanged; any other
                // failure of the copy, such as an unwritable path, is wrapped with the same
                // extraction code.
                throw new SetupException(InternalErrorCode.EmbeddedResourceExtractor_ExtractingEmbeddedResourceFailed,
                    $"Extracting {resource.Name} to {filePath} failed", ex);
            }
        }

        public Task ExtractToFileAsync(IEmbeddedResource resource, string filePath)
        {
            return Task.Run(() => ExtractToFile(resource, filePath));
        }

        public async Task<string> ExtractToString(string resourceName)
        {
            using var reader = new StreamReader(OpenResource(resourceName));
            // Read errors here are not wrapped, and disposing the reader also closes the resource
            // stream.
            return await reader.ReadToEndAsync();
        }

        private Stream OpenResource(string resourceName)
        {
            return _assembly.GetManifestResourceStream(resourceName)
                ?? throw new SetupException(InternalErrorCode.EmbeddedResourceExtractor_ExtractingEmbeddedResourceFailed,
                    $"Embedded resource {resourceName} not found");
        }
    }
}
