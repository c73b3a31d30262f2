/*
 * Checks that ThirdPartyAssemblyInfoProvider reads assembly names, notices and versions from a
 * JSON file through the given deserializer and file system, both for a temporary file the test
 * writes and for the list shipped beside the program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Data.Access;
using Domain.Interfaces;
using Xunit;

namespace Tests.DataAccess
{
    [Collection(SimulatedDrives.Collection)]
    public class ProvidersTests
    {
        /// <summary>
        /// System.Text.Json matches property names case-sensitively by default, so the JSON keys
        /// must be written exactly as the DTO properties are named.
        /// </summary>
        private static readonly Func<string, List<ThirdPartyAssemblyJsonDto>> JsonCopyrigthDeserializer =
            json => System.Text.Json.JsonSerializer.Deserialize<List<ThirdPartyAssemblyJsonDto>>(json);

        private static FileSystem NewFileSystem() =>
            new FileSystem(path => new FileSystemInfoWrapper(new FileInfo(path), new FileInfoWrapper(path)));

        [Fact]
        public void TheThirdPartyListIsReadFromItsJsonFile()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(path, @"[ { ""AssemblyName"": ""Boost"", ""CopyRightNotice"": ""BSL-1.0"", ""Url"": ""https://example.org/boost"", ""Version"": """" },
                                        { ""AssemblyName"": ""Other"", ""CopyRightNotice"": ""(c) Other"", ""Url"": ""u"", ""Version"": ""1.2"" } ]");
            try
            {
                var list = new ThirdPartyAssemblyInfoProvider(SimulatedDrives.Logger, JsonCopyrigthDeserializer, NewFileSystem(), path).GetCopyright().ToList();

                Assert.Equal(new[] { ("Boost", "BSL-1.0"), ("Other", "(c) Other") }, list.Select(a => (a.AssemblyName, a.CopyRightNotice)));
                Assert.Equal("1.2", list[1].Version);
            }
            finally
            {
                // The temporary file is deleted even when an assertion fails.
                File.Delete(path);
            }

            // The list that ships beside the program parses the same way.
            var shipped = Path.Combine(AppContext.BaseDirectory, "DataProviders", "CopyrightAssembly.json");
            Assert.Contains(new ThirdPartyAssemblyInfoProvider(SimulatedDrives.Logger, JsonCopyrigthDeserializer, NewFileSystem(), shipped).GetCopyright(),
                a => a.AssemblyName == "Boost");
        }
    }
}
