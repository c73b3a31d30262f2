using System;
using System.Collections.Generic;
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// The third-party components list, read from a JSON file on each call.
    /// </summary>
    public class ThirdPartyAssemblyInfoProvider : IThirdPartyAssemblyInfoProvider
    {
        private readonly ILogger _logger;
        private readonly Func<string, List<ThirdPartyAssemblyJsonDto>> _jsonDeserializer;
        private readonly IFileSystem _fileSystem;
        private readonly string _jsonFilePath;

        /// <param name="jsonDeserializer">Takes the file's JSON text, not its path.</param>
        public ThirdPartyAssemblyInfoProvider(ILogger logger, Func<string, List<ThirdPartyAssemblyJsonDto>> jsonDeserializer, IFileSystem fileSystem, string jsonFilePath)
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(jsonDeserializer);
            ArgumentNullException.ThrowIfNull(fileSystem);
            ArgumentNullException.ThrowIfNull(jsonFilePath);

            _logger = logger;
            _jsonDeserializer = jsonDeserializer;
            _fileSystem = fileSystem;
            _jsonFilePath = jsonFilePath;
        }

        /// <summary>
        /// Reads the file on every call. A missing file or malformed JSON throws.
        /// </summary>
        public IEnumerable<IThirdPartyAssemblyDto> GetCopyright()
        {
            _logger.Info($"Reading third-party assemblies from {_jsonFilePath}");
            return _jsonDeserializer(_fileSystem.ReadAllText(_jsonFilePath));
        }
    }
}
