using System.Linq;
using Interfaces.EmbeddedResource;
using SetupCore.Interfaces;
using SetupCore.Interfaces.SystemApi;

namespace SetupLanbero.Repositories
{
    /// <summary>
    /// Extracts one zip of the bundle: the embedded zip is written into the secure directory and
    /// unpacked into a folder of the package's name beside it.
    /// </summary>
    internal static class BundleExtractor
    {
        /// <summary>
        /// Manifest names of the bundle's zips: "SetupLanbero.Bundle." followed by the zip's file
        /// name (the project embeds each file of its bundle folder so).
        /// </summary>
        public const string BundlePrefix = "SetupLanbero.Bundle.";

        public static bool Exists(IEmbeddedResourceExtractor extractor, string zipFileName)
        {
            return extractor.GetEnumerableResources().Contains(BundlePrefix + zipFileName);
        }

        /// <summary>
        /// Returns the folder the zip was unpacked to.
        /// </summary>
        public static string Extract(IEmbeddedResourceExtractor extractor, IFileSystem fileSystem,
            ISecureDirectory secureDirectory, IEmbeddedResource resource, string zipFileName, string name)
        {
            var zipPath = fileSystem.Path.Combine(secureDirectory.SecurePath, zipFileName);
            var destination = fileSystem.Path.Combine(secureDirectory.SecurePath, name);

            extractor.ExtractToFile(resource, zipPath);
            fileSystem.File.ExtractFromZip(zipPath, destination);

            return destination;
        }
    }
}
