/*
 * Tests that run the telemetry collectors against a TeltaNia.json settings file in the program's
 * base directory. The file's ProcessInfoFilePath points to a temporary samples file that each test
 * fills. Samples come in pairs: an "applications/total" line followed by a line of "name|count"
 * entries. The shipped settings are read when the instance is constructed and written back in
 * Dispose, which xUnit calls after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using ClientApp.Dto;
using TeltaNia.Collectors;
using Xunit;

namespace Tests.Telemetry
{
    /// <summary>
    /// The data sender's settings file beside the program is rewritten per test and restored after.
    /// </summary>
    public class CollectorsRunnerTests : IDisposable
    {
        private static readonly string ConfigPath = Path.Combine(AppContext.BaseDirectory, "TeltaNia.json");
        /// <summary>
        /// Read at construction, before any test overwrites the file.
        /// </summary>
        private readonly string _shippedConfig = File.ReadAllText(ConfigPath);
        /// <summary>
        /// GetTempFileName creates an empty file, so Dispose always has a file to delete.
        /// </summary>
        private readonly string _samplesPath = Path.GetTempFileName();

        public void Dispose()
        {
            File.WriteAllText(ConfigPath, _shippedConfig);
            File.Delete(_samplesPath);
        }

        /// <summary>
        /// The samples file is written first; the anonymous object's property names become the JSON
        /// keys.
        /// </summary>
        private void Configure(string environmentType, params string[] sampleLines)
        {
            File.WriteAllLines(_samplesPath, sampleLines);
            File.WriteAllText(ConfigPath, JsonSerializer.Serialize(new
            {
                EnvironmentType = environmentType,
                InstallationExePath = "TeltaNia.exe",
                ProcessInfoFilePath = _samplesPath
            }));
        }

        /// <summary>
        /// Expected values are the means over the two pairs: applications (3+5)/2=4 and total
        /// (40+60)/2=50, leaving 50-4=46 background processes. Counts are summed by name across
        /// lines: code 5+20=25, chrome 10, bash 1.
        /// </summary>
        [Fact]
        public void Run_OutsideDevelopment_FillsWhatRunsHere_PastCollectorsThatThrow()
        {
            // The Windows-only collectors throw on this machine; the runner logs them and goes on.
            Configure("Production", "3/40", "chrome|10 code|5", "5/60", "code|20 bash|1");
            var data = new TelemetryDto();

            CollectorsRunner.Run(data);

            Assert.Equal(4, data.Applications);
            Assert.Equal(50, data.TotalApplications);
            Assert.Equal(46, data.BackgroundProcesses);
            Assert.Equal(new[] { "code", "chrome", "bash" }, data.ProcessesRanked);
        }

        [Fact]
        public void Run_InDevelopment_RethrowsACollectorsException()
        {
            // "x/40" is not a number. In Development the test expects that failure to surface as a
            // TargetInvocationException, the wrapper .NET reflection puts around an exception
            // thrown by a method it invoked.
            Configure("Development", "x/40", "chrome|10");

            Assert.Throws<TargetInvocationException>(() => CollectorsRunner.Run(new TelemetryDto()));
        }

        [Fact]
        public void ProcessesCollector_RanksTop20BySum_SkippingBadEntriesAndOddLine()
        {
            // This builds 21 entries, p00|1 through p20|21, plus the token "broken", which has no
            // '|'.
            var entries = string.Join(" ", Enumerable.Range(0, 21).Select(i => $"p{i:00}|{i + 1}")) + " broken";
            // The trailing "9/99" has no process line after it, so Applications must come from
            // "1/10" alone.
            Configure("Production", "1/10", entries, "9/99");
            var data = new TelemetryDto();

            new ProcessesCollector().Collect(data);

            Assert.Equal(1, data.Applications);
            // Only 20 names are kept, highest sum first: p20 (21) down to p01 (2), which drops
            // p00.
            Assert.Equal(Enumerable.Range(1, 20).Reverse().Select(i => $"p{i:00}"), data.ProcessesRanked);
        }
    }
}
