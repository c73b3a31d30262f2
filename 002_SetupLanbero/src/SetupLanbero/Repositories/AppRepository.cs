/*
 * Takes the app zip out of the setup's embedded resources, unpacks it into the given secure
 * directory and records what it found as AppPackage. The record holds the app package, an optional
 * redistributables installer, any dependency packages and the identity from the package manifest.
 * Unpacking failures and identity failures throw SetupExceptions with two different error codes,
 * each wrapping the original exception. The package family name is computed locally from the
 * manifest's Name and Publisher, with no system query.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Interfaces.EmbeddedResource;
using Interfaces.Repositories;
using SetupCore;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.SystemApi;

namespace SetupLanbero.Repositories
{
    /// <summary>
    /// Unpacks the bundle's app zip: the app package (*.msix or *.msixbundle) at its top, the
    /// packages under Dependencies and the redistributables installer (*.exe) at its top. Name,
    /// version and family name come from the app package's manifest.
    /// </summary>
    public class AppRepository : IAppRepository
    {
        public const string AppZipFileName = "App.zip";
        private const string AppName = "App";
        private const string DependenciesFolderName = "Dependencies";
        private const string AppxManifestName = "AppxManifest.xml";
        private const string BundleManifestName = "AppxMetadata/AppxBundleManifest.xml";
        /// <summary>
        /// These 32 characters are the base-32 digits 0 to 31 of the publisher id.
        /// </summary>
        private const string PublisherIdAlphabet = "0123456789abcdefghjkmnpqrstvwxyz";

        private readonly IEmbeddedResourceExtractor _extractor;
        private readonly IFileSystem _fileSystem;
        private readonly ILogger _logger;

        public AppRepository(IEmbeddedResourceExtractor extractor, IFileSystem fileSystem, ILogger logger)
        {
            _extractor = extractor;
            _fileSystem = fileSystem;
            _logger = logger;
        }

        /// <summary>
        /// This is assigned only after extraction and identity reading both succeed, so when
        /// LoadBundles throws it keeps its previous value, which is null before the first load.
        /// </summary>
        public IAppPackage AppPackage { get; private set; }

        public void LoadBundles(ISecureDirectory secureDirectory)
        {
            var package = new AppPackage(new EmbeddedResource.EmbeddedResource(BundleExtractor.BundlePrefix + AppZipFileName))
            {
                Name = AppName,
                ZipFileName = AppZipFileName
            };

            string appFolder;
            try
            {
                appFolder = BundleExtractor.Extract(_extractor, _fileSystem, secureDirectory, package.EmbeddedResource, AppZipFileName, AppName);
                // Only the folder's top level is searched; if several files match, the first one
                // returned is used, and a missing installer leaves RedistPath null.
                var topFiles = _fileSystem.Directory.GetFiles(appFolder);
                package.Path = topFiles.FirstOrDefault(IsAppPackage)
                    ?? throw new FileNotFoundException($"No app package in {appFolder}");
                package.RedistPath = topFiles.FirstOrDefault(f => f.EndsWith(".exe", StringComparison.OrdinalIgnoreCase));

                var dependencies = _fileSystem.Path.Combine(appFolder, DependenciesFolderName);
                // The Dependencies folder is optional: without it the list stays empty, and files
                // in it that are not packages are ignored.
                if (_fileSystem.Directory.Exists(dependencies))
                {
                    package.DependenciesPathsList = _fileSystem.Directory.GetFiles(dependencies).Where(IsAppPackage).ToList();
                }
            }
            catch (Exception ex)
            {
                throw new SetupException(InternalErrorCode.AppRepository_AppExtractFailed, "Extracting the app failed", ex);
            }

            try
            {
                ReadIdentity(package);
            }
            catch (Exception ex)
            {
                throw new SetupException(InternalErrorCode.AppRepository_GetAppVersionFailed, $"Reading the identity of {package.Path} failed", ex);
            }

            _logger.Info($"App {package.PackageName} {package.AppVersion} ({package.PackageFamilyName}) extracted to {appFolder}");
            AppPackage = package;
        }

        private static bool IsAppPackage(string path)
        {
            // The extensions are compared ignoring case, so "App.MSIX" counts.
            var extension = Path.GetExtension(path);
            return extension.Equals(".msix", StringComparison.OrdinalIgnoreCase)
                || extension.Equals(".msixbundle", StringComparison.OrdinalIgnoreCase)
                || extension.Equals(".appx", StringComparison.OrdinalIgnoreCase);
        }

        private static void ReadIdentity(AppPackage package)
        {
            using var archive = ZipFile.OpenRead(package.Path);
            // A single package keeps its manifest at the archive root and a bundle keeps it under
            // AppxMetadata; the single-package entry is tried first.
            var manifest = archive.GetEntry(AppxManifestName) ?? archive.GetEntry(BundleManifestName)
                ?? throw new FileNotFoundException("No package manifest");

            using var stream = manifest.Open();
            // The first Identity element in document order is used, matched by local name so any
            // namespace fits; First throws if there is none, and the caller wraps that.
            var identity = XDocument.Load(stream).Descendants().First(e => e.Name.LocalName == "Identity");

            package.PackageName = (string)identity.Attribute("Name");
            package.AppVersion = Version.Parse((string)identity.Attribute("Version")).ToString();
            package.PackageFamilyName = $"{package.PackageName}_{GetPublisherId((string)identity.Attribute("Publisher"))}";
        }

        /// <summary>
        /// The publisher part of a package family name: the first 8 bytes of the SHA-256 of the
        /// UTF-16 publisher, padded with one zero bit to 65 bits and written as 13 base-32 digits.
        /// </summary>
        private static string GetPublisherId(string publisher)
        {
            // Encoding.Unicode is UTF-16 little-endian, so each character of the publisher adds
            // two bytes to the hashed input.
            var hash = SHA256.HashData(Encoding.Unicode.GetBytes(publisher));
            ulong bits = 0;
            for (var i = 0; i < 8; i++)
            {
                // Shifting left by 8 before each OR puts hash[0] in the top byte and hash[7] in
                // the lowest, a big-endian read of the first 8 bytes.
                bits = (bits << 8) | hash[i];
            }

            var result = new StringBuilder();
            for (var i = 0; i < 13; i++)
            {
                // Digit i covers bits 64-5i down to 60-5i of the 65-bit value (bit 0 is the pad).
                var shift = 59 - (5 * i);
                // For i = 0 the shift is 59 and the top 5 bits are taken; for i = 12 it is -1, so
                // the last 4 bits move up one place and the zero pad fills the lowest bit of the
                // final digit.
                var digit = shift >= 0 ? (int)((bits >> shift) & 0x1F) : (int)((bits << -shift) & 0x1F);
                result.Append(PublisherIdAlphabet[digit]);
            }

            return result.ToString();
        }
    }
}
