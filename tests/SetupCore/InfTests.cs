/*
 * Tests that write INF text to a fresh temporary file, parse it with InfParser and then check the
 * parsed document. Each check reuses the parsed result in a different way: the document's fields,
 * the error code for one corrupted line, InfChecker's matching against doubled hardware, and
 * PlatformConfiguration's comparison with an installed driver. Every test starts from ValidInf,
 * goes through ParseWritten, and differs only in the lines it swaps or the devices it hands to
 * HardwareCheckerDouble.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SetupCore.Hardware;
using SetupCore.Inf;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Inf;
using SetupCore.Interfaces.Platform;
using SetupCore.Platform;
using SetupCore.SystemApi;
using Tests.Setup;
using Xunit;

namespace Tests.SetupCore
{
    public class InfTests
    {
        /// <summary>
        /// The same ID goes into the INF's model list and into the controller doubles' hardware
        /// IDs, so a device carrying it counts as covered by the INF.
        /// </summary>
        private const string ControllerId = @"PCI\VEN_1E0F&DEV_0001";

        /// <summary>
        /// Baseline INF that parses cleanly. The parse test expects the Class line to yield
        /// "SCSIAdapter", so the spaces around '=' and the text after ';' are dropped. It expects
        /// DriverVer to split into the date 2024-03-15 and the version 2.5.0.100. It expects the
        /// Manufacturer decoration to give amd64, major version 10 and build 16299.
        /// </summary>
        private static readonly string[] ValidInf =
        {
            "[Version]",
            "Signature=\"$WINDOWS NT$\"",
            "Class = SCSIAdapter ; storage",
            "DriverVer=03/15/2024,2.5.0.100",
            "CatalogFile=lanbero.cat",
            "",
            "[Manufacturer]",
            "%Mfg%=Models,NTamd64.10.0...16299",
            "",
            "[Models.NTamd64.10.0...16299]",
            @"%Ctrl%=Install, " + ControllerId,
            @"%Ctrl2%=Install, PCI\VEN_1E0F&DEV_0002",
            "",
            "[SourceDisksFiles]",
            "lanbero.sys=1",
        };

        /// <summary>
        /// Each call writes to a new temporary directory under the name lanbero.inf, so earlier
        /// tests leave nothing behind. Relative file names in the INF resolve against that folder.
        /// </summary>
        private static IInfDocument ParseWritten(string[] lines)
        {
            var path = Path.Combine(SetupTestEnvironment.NewTempDirectory(), "lanbero.inf");
            File.WriteAllLines(path, lines);
            return new InfParser(new FileSystem(), s => new InfTargetOsVersion(s)).Parse(path);
        }

        [Fact]
        public void Parse_ReadsDevicesVersionClassFilesAndTargetOs()
        {
            var document = ParseWritten(ValidInf);
            // The folder is taken from the parsed document, because ParseWritten chose a fresh
            // directory that the test never sees.
            var folder = Path.GetDirectoryName(document.Path);

            // Device IDs are expected in the order their model lines appear.
            Assert.Equal(new[] { ControllerId, @"PCI\VEN_1E0F&DEV_0002" }, document.DeviceIds);
            Assert.Equal(new Version(2, 5, 0, 100), document.DriverVersion);
            Assert.Equal(new DateTime(2024, 3, 15), document.DriverDate);
            Assert.Equal("SCSIAdapter", document.ClassName);
            Assert.Equal(Path.Combine(folder, "lanbero.cat"), document.CatFile);
            Assert.Equal(new[] { Path.Combine(folder, "lanbero.sys") }, document.DriverFiles);
            Assert.Equal(InfTargetOsArch.amd64, document.TargetOsVersion.Architecture);
            Assert.Equal(10, document.TargetOsVersion.MajorVersion);
            Assert.Equal(16299, document.TargetOsVersion.BuildNumber);
        }

        /// <summary>
        /// Each row swaps one whole line of ValidInf and names the error code it must cause.
        /// Renaming Manufacturer removes the section. The month "3" without a leading zero must
        /// fail the date. "two" must fail the version. NTsparc must not be recognised as a target
        /// OS.
        /// </summary>
        [Theory]
        [InlineData("[Manufacturer]", "[Vendors]", InternalErrorCode.InfParser_SectionNotFound)]
        [InlineData("DriverVer=03/15/2024,2.5.0.100", "DriverVer=3/15/2024,2.5.0.100", InternalErrorCode.InfParser_DriverVersionDateParseFailed)]
        [InlineData("DriverVer=03/15/2024,2.5.0.100", "DriverVer=03/15/2024,two", InternalErrorCode.InfParser_DriverVersionParseFailed)]
        [InlineData("%Mfg%=Models,NTamd64.10.0...16299", "%Mfg%=Models,NTsparc", InternalErrorCode.InfParser_TargetOsVersionNotRecognized)]
        public void Parse_RejectsMalformedInf(string line, string replacement, InternalErrorCode expected)
        {
            // Lines are compared whole, so a row's first value must match a ValidInf entry
            // exactly. Otherwise nothing is replaced and no exception is thrown.
            var lines = ValidInf.Select(l => l == line ? replacement : l).ToArray();

            // global:: is needed because, inside namespace Tests.SetupCore, a bare SetupCore would
            // resolve to Tests.SetupCore. ThrowsAny also accepts subclasses of SetupException.
            var exception = Assert.ThrowsAny<global::SetupCore.SetupException>(() => ParseWritten(lines));

            Assert.Equal(expected, exception.InternalErrorCode);
        }

        /// <summary>
        /// A disk's hardware ID is "SCSI\Disk" plus its device ID, which never matches an INF
        /// device ID. Its model name goes into ConnectedDrives, where the LANBERO checks look.
        /// </summary>
        private static Device Disk(string deviceId, string model) => new Device
        {
            DeviceId = deviceId,
            Name = model,
            HardwareIds = new[] { @"SCSI\Disk" + deviceId },
            ConnectedDrives = new[] { model }
        };

        [Fact]
        public async Task Checker_MatchesInfDevicesAndFindsLanberoDrivesTheInfMisses()
        {
            var document = ParseWritten(ValidInf);
            // A controller the INF covers, with no drives attached.
            var controller = new Device { DeviceId = "C1", Name = "NVMe", HardwareIds = new[] { ControllerId }, ConnectedDrives = Array.Empty<string>() };
            var logger = SetupTestEnvironment.CreateLogger();

            var withOtherDisk = new InfChecker(logger, new HardwareCheckerDouble(controller, Disk("D1", "Other SSD 1TB")));
            var withLanberoDisk = new InfChecker(logger, new HardwareCheckerDouble(controller, Disk("D2", "LANBERO SSD 2TB")));
            var withoutController = new InfChecker(logger, new HardwareCheckerDouble(Disk("D1", "Other SSD 1TB")));
            // This device carries the controller ID, so its LANBERO drive is covered by the INF.
            var listedLanberoDisk = new Device { DeviceId = "D3", HardwareIds = new[] { ControllerId }, ConnectedDrives = new[] { "LANBERO SSD 1TB" } };
            var withListedLanberoDisk = new InfChecker(logger, new HardwareCheckerDouble(listedLanberoDisk));

            Assert.True(withOtherDisk.CanBeInstalled(document));
            Assert.False(await withoutController.CanBeInstalledAsync(document));
            Assert.False(await withOtherDisk.UnsupportedByInfLanberoDriveExists(document));
            Assert.True(await withLanberoDisk.UnsupportedByInfLanberoDriveExists(document));
            Assert.False(await withListedLanberoDisk.UnsupportedByInfLanberoDriveExists(document));
            // The controller matches the INF, so only disk D2 is reported as unmatched.
            Assert.Equal(new[] { "D2" }, (await withLanberoDisk.GetNotMatchedByInfDevices(document)).Select(d => d.DeviceId));
        }

        /// <summary>
        /// The INF carries version 2.5.0.100. An Intel driver at 2.4 gives Upgrade, at 2.6 gives
        /// Downgrade, and at an equal version gives Unknown. "Lanbero Inc." at 2.6 gives Unknown.
        /// With no device at all the result is Clean.
        /// </summary>
        [Theory]
        [InlineData("Intel", "2.4.0.0", VersionChange.Upgrade)]
        [InlineData("Lanbero Inc.", "2.6.0.0", VersionChange.Unknown)]
        [InlineData("Intel", "2.6.0.0", VersionChange.Downgrade)]
        [InlineData("Intel", "2.5.0.100", VersionChange.Unknown)]
        [InlineData(null, null, VersionChange.Clean)]
        public void Platform_ComparesInfWithInstalledDriver(string provider, string installed, VersionChange expected)
        {
            var document = ParseWritten(ValidInf);
            // With a null provider no device is built, so Version.Parse is never reached with a
            // null string.
            var devices = provider == null
                ? Array.Empty<Device>()
                : new[] { new Device { DeviceId = "C1", HardwareIds = new[] { ControllerId }, Driver = new Driver { DriverProviderName = provider, Version = Version.Parse(installed) } } };
            var platform = new PlatformConfiguration(new HardwareCheckerDouble(devices));

            // VersionChange throws until DetectPlatformConfiguration has run, so detection must
            // come first.
            Assert.Throws<global::SetupCore.SetupException>(() => platform.VersionChange);
            platform.DetectPlatformConfiguration(document);

            Assert.Equal(expected, platform.VersionChange);
            Assert.Equal(provider != null, platform.CompatibleDeviceFound);
            // The INF OS version keeps three parts, 10.0.16299, and has no revision.
            Assert.Equal(new Version(10, 0, 16299), platform.InfOsVersion);
        }
    }
}
