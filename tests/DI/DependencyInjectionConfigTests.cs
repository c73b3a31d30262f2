/*
 * Tests the composition root: the logger from GetLogger writes UTC, module and message entries and
 * moves its file aside once it passes ten megabytes, and one Logger instance serves both the
 * domain and setup-core logging contracts. The exception handler raises DisplayMessage only for
 * errors that come from the app's own modules, and the uninstall use case takes the installer
 * provider registered in InstanceProvider. Each logging test writes into its own temporary folder,
 * reads the file back and matches lines with the Entry pattern.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Data.Access;
using DI;
using Domain.DataInterfaces;
using Domain.Interfaces;
using Domain.UseCases;
using Domain.Utils;
using Presentation.ViewModels;
using SetupLanbero.Tools;
using SetupLanbero.Tools.Logging;
using Tests.Domain;
using Tests.Setup;
using Xunit;

namespace Tests.DI
{
    /// <summary>
    /// Runs only on Windows: the logger's folder and file are secured with Windows ACLs, which .NET
    /// does not offer elsewhere.
    /// </summary>
    public sealed class WindowsFactAttribute : FactAttribute
    {
        public WindowsFactAttribute()
        {
            // Setting Skip makes xUnit report the test as skipped with this reason; on Windows
            // Skip stays unset and the test runs.
            if (!OperatingSystem.IsWindows())
                Skip = "Windows ACLs (SecureDirectory, SecureFile)";
        }
    }

    public class DependencyInjectionConfigTests
    {
        // "<UTC time> | <module> | <message> | ", as GetLogger's formatter writes an entry.
        private static readonly Regex Entry = new(@"^(\d{4}/\d\d/\d\d \d\d:\d\d:\d\d) \| (\S*) \| (.*) \| $");

        private static string NewTempDirectory()
        {
            // A fresh GUID-named folder per call keeps the log files of separate tests apart; the
            // folder is not removed afterwards.
            var path = Path.Combine(Path.GetTempPath(), "di-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        private static string[] ReadLines(string path)
        {
            // FileShare.ReadWrite lets the file be read while the logger still holds it open for
            // writing, as in the first check of the archiving test.
            using var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            // A file that ends in a newline yields an empty last element, which is why callers
            // keep only the lines the Entry pattern matches.
            return reader.ReadToEnd().Split(Environment.NewLine);
        }

        [WindowsFact]
        public void GetLogger_WritesUtcModuleMessageEntries_AndArchivesTheLogPastTenMegabytes()
        {
            string dir = NewTempDirectory();
            ILogger logger = DependencyInjectionConfig.GetLogger(dir);
            string logPath = Path.Combine(dir, "SynergyToolkit.log");
            string archivePath = logPath + ".old";

            logger.Info("hello");
            Match entry = ReadLines(logPath).Select(line => Entry.Match(line)).Last(match => match.Success);
            Assert.Equal("Tests", entry.Groups[2].Value);
            Assert.Equal("hello", entry.Groups[3].Value);
            DateTime written = DateTime.ParseExact(entry.Groups[1].Value, "yyyy/MM/dd HH:mm:ss", null);
            // The parsed time carries no zone, so landing within a minute of DateTime.UtcNow is
            // what shows the entry was stamped in UTC rather than local time.
            Assert.InRange((DateTime.UtcNow - written).TotalMinutes, -1, 1);
            Assert.False(File.Exists(archivePath));

            string kilobyte = new('x', 1024);
            // 10 * 1024 + 10 = 10,250 entries of 1,024 characters put 10,496,000 bytes of message
            // text alone into the log, past 10 * 1024 * 1024 = 10,485,760, so the move to the
            // archive must happen at least once.
            for (int i = 0; i < 10 * 1024 + 10; i++)
                logger.Info(kilobyte);
            logger.Info("after archiving");
            ((IDisposable)logger).Dispose();

            // The archive keeps more than ten million bytes, while the fresh log holds only what
            // came after the move: well under a megabyte, ending with the last entry.
            Assert.True(new FileInfo(archivePath).Length > 10 * 1000 * 1000);
            Assert.True(new FileInfo(logPath).Length < 1024 * 1024);
            Assert.Contains(ReadLines(logPath), line => line.EndsWith("| after archiving | "));
        }

        /// <summary>
        /// The one logger serves the domain and, through the installer wrapper, the setup core: each
        /// entry names the module that asked for it, not the logger or the wrapper.
        /// </summary>
        [Fact]
        public void Logger_ServesBothContracts_EntriesNameTheCallingModuleAndUtcTime()
        {
            string dir = NewTempDirectory();
            // These few entries never reach the one-megabyte ArchiveAboveSize, so everything stays
            // in app.log.
            var config = new LoggerConfig { LogDirPath = dir, LogFileName = "app.log", ArchiveFileName = "app.log.old", ArchiveAboveSize = 1024 * 1024 };
            var formatter = new LogEntryFormatter(new[] { LogOutputField.UtcDateTime, LogOutputField.Module, LogOutputField.MESSAGE }, new TimeWrapper());
            // Plain directory and file factories take the place of the ACL-securing ones, which is
            // why this test is a plain Fact rather than a WindowsFact.
            var logger = new Logger(config, new ObjectDecoder(), formatter, new global::SetupCore.SystemApi.FileSystem(),
                path => new PlainDirectory(path), file => new PlainFile(file));

            ((ILogger)logger).InfoWithSeparator("domain step");
            // The wrapper forwards to the same logger, yet its entry still names Tests, the
            // caller, and not the wrapper's module.
            new InstallerLoggerWrapper(logger).Warn("setup core entry");
            // An entry a use case of the domain writes names Domain.UseCases.
            new UninstallToolkitUseCase(new InstallerProviderDouble(), logger).UninstallOldAppsIfExists("Current").Wait();
            logger.Dispose();

            var entries = ReadLines(Path.Combine(dir, "app.log")).Select(line => Entry.Match(line)).Where(match => match.Success).ToList();
            // InfoWithSeparator puts ten dashes and a space on each side of the message.
            Assert.Contains(entries, e => e.Groups[2].Value == "Tests" && e.Groups[3].Value == "---------- domain step ----------");
            Assert.Contains(entries, e => e.Groups[2].Value == "Tests" && e.Groups[3].Value == "setup core entry");
            Assert.Contains(entries, e => e.Groups[2].Value == "Domain.UseCases" && e.Groups[3].Value == "No other instance found");
            DateTime written = DateTime.ParseExact(entries.Last().Groups[1].Value, "yyyy/MM/dd HH:mm:ss", null);
            Assert.InRange((DateTime.UtcNow - written).TotalMinutes, -1, 1);
        }

        [Fact]
        public void GetExceptionHandler_DisplaysAnErrorFromTheAppsModules_AndIgnoresOthers()
        {
            IExceptionHandler handler = DependencyInjectionConfig.GetExceptionHandler(new NullLogger());
            var shown = new List<(string title, string message)>();
            handler.DisplayMessage += (sender, args) => shown.Add(args);

            // Wrapped as App.OnLaunched wraps what it catches; the wrapper itself has no source.
            Exception fromDomain = Catch(() => new TemperatureConverter().ConvertValues(new List<double> { 40 }, (TemperatureUnit)99));
            // The handler receives only the wrapper, which has no source, so the display below
            // depends on the inner exception.
            handler.Handle(new StorageToolboxException(InternalErrorCode.Unknown, "", fromDomain, true));

            Assert.Equal("Domain.UseCases", fromDomain.Source);
            var (title, message) = Assert.Single(shown);
            Assert.Equal("Error", title);
            Assert.Contains("unrecoverable error", message);
            Assert.Contains(nameof(InternalErrorCode.Unknown), message);

            Exception fromFramework = Catch(() => int.Parse("not a number"));
            // Both of these carry an int.Parse failure, which comes from the framework, so neither
            // raises DisplayMessage and the count stays at one.
            handler.Handle(new StorageToolboxException(InternalErrorCode.Unknown, "", fromFramework, true));
            handler.Handle(new AggregateException(fromFramework));

            Assert.Single(shown);
        }

        [Fact]
        public async Task GetUninstallUseCase_ReusesTheRegisteredInstallerProvider()
        {
            var installer = new InstallerProviderDouble { Installed = { "Old_1.0", "Old_2.0" }, Failing = { "Old_1.0" } };
            // InstanceProvider holds one static instance for the whole test run, so the finally
            // block undoes the registration to keep it from reaching other tests.
            InstanceProvider<IAppInstallerProvider>.Initialize(installer);
            try
            {
                IUninstallToolkitUseCase useCase = DependencyInjectionConfig.GetUninstallUseCase(new NullLogger());

                // The result is false because Old_1.0 fails, yet both packages are tried in order:
                // one failed uninstall does not stop the rest.
                Assert.False(await useCase.UninstallOldAppsIfExists("Current_family"));
                Assert.Equal("Current_family", installer.ExcludedFamily);
                Assert.Equal(new[] { "Old_1.0", "Old_2.0" }, installer.Uninstalled);
                Assert.Same(installer, InstanceProvider<IAppInstallerProvider>.Instance);
            }
            finally
            {
                InstanceProvider<IAppInstallerProvider>.Initialize(null);
            }
        }

        /// <summary>
        /// Returns the exception the action actually raises, so its Source is set; if nothing is
        /// thrown it throws itself, so a test cannot pass on a missing exception.
        /// </summary>
        private static Exception Catch(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                return exception;
            }

            throw new InvalidOperationException("Nothing thrown");
        }

        /// <summary>
        /// Stands for the Windows package manager.
        /// </summary>
        private class InstallerProviderDouble : IAppInstallerProvider
        {
            public List<string> Installed { get; } = new();
            public List<string> Failing { get; } = new();
            public List<string> Uninstalled { get; } = new();
            public string ExcludedFamily { get; private set; }

            public Task<bool> InstallAppFromWebAsync(string appInstallerUrl) => throw new NotSupportedException();
            public Task<bool> ProvisionAppAsync(string packageName, Version version) => throw new NotSupportedException();

            public Task<bool> UninstallApplication(string packageFullName)
            {
                // Each attempt is recorded, failing or not; only names listed in Failing report
                // false.
                Uninstalled.Add(packageFullName);
                return Task.FromResult(!Failing.Contains(packageFullName));
            }

            public List<string> GetOldToolkitAppsExcluding(string currentAppPackageFamilyName)
            {
                ExcludedFamily = currentAppPackageFamilyName;
                // The excluded family is only recorded, not applied, and each call returns a copy
                // of Installed.
                return Installed.ToList();
            }
        }
    }
}
