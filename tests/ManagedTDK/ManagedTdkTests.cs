/*
 * Exercises the ManagedTDK device layer end to end. Each test writes a JSON description of three
 * NVMe drives into a fresh temporary folder. A DeviceManager built on that folder scans it, and
 * the tests run features against the devices it returns: identify, self-test, RAID, health scan,
 * secure erase, over-provisioning, hinting and the host memory cache. Drives are picked by serial
 * number: S1 is the OS drive with SMART, identify and self-test data, S2 and S3 are RAID-capable,
 * and only S3 supports hinting and the host memory cache and carries partition E:. Several tests
 * rescan after an action to see the state the feature left, and the self-test tests wait on the
 * feature's StoppedEvent rather than on execute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ManagedTDK;
using ManagedTDK.Interfaces;
using Xunit;

namespace Tests.ManagedTDK
{
    /// <summary>
    /// ManagedTDK over the NativeTdk stand-in: each test gets its own data folder holding the
    /// NativeTdkDrives.json the scan reads, so each works on its own simulated machine.
    /// </summary>
    [Collection(Tests.DataAccess.SimulatedDrives.Collection)]
    public class ManagedTdkTests : IDisposable
    {
        /// <summary>
        /// A new GUID folder per test instance, and xUnit builds one instance per test, so no test
        /// reads a drives file another test wrote.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ManagedTdkTests", Guid.NewGuid().ToString("N"));

        /// <summary>
        /// S1 takes 1 TB with an EFI partition and C:, identify thresholds in °C, a 0.3 s short and
        /// a 30 s extended self-test. S2 is RAID-capable with no partitions. S3 adds hinting and
        /// the host memory cache, in state DisabledInMetadata, plus E: with one free byte. The 30 s
        /// extended test is long enough for the cancel test to stop it mid-run, while the short one
        /// ends well inside the 10 s wait.
        /// </summary>
        private const string Drives = @"{
  ""drives"": [
    { ""model"": ""NV1"", ""serial"": ""S1"", ""firmware"": ""NV100A"", ""capacityBytes"": 1000000000000, ""bus"": ""NVMe"",
      ""isOsDrive"": true, ""temperatureCelsius"": 41, ""overProvisioningSupported"": true,
      ""partitions"": [
        { ""label"": ""EFI"", ""fileSystem"": ""FAT32"", ""sizeBytes"": 100000000, ""freeBytes"": 50000000, ""type"": ""GptSystemEfi"" },
        { ""letter"": ""C:"", ""label"": ""OS"", ""sizeBytes"": 900000000000, ""freeBytes"": 400000000000 } ],
      ""smart"": { ""criticalWarning"": 6, ""availableSpare"": 97, ""percentageUsed"": 3, ""powerOnHours"": 1234 },
      ""identify"": { ""warningTemperatureThresholdCelsius"": 70, ""criticalTemperatureThresholdCelsius"": 85 },
      ""selfTest"": { ""shortSeconds"": 0.3, ""extendedSeconds"": 30 } },
    { ""model"": ""NV2"", ""serial"": ""S2"", ""firmware"": ""200A"", ""capacityBytes"": 500000000000, ""bus"": ""NVMe"",
      ""raidCapable"": true },
    { ""model"": ""NV3"", ""serial"": ""S3"", ""firmware"": ""300A"", ""capacityBytes"": 400000000000, ""bus"": ""NVMe"",
      ""raidCapable"": true, ""hintingSupported"": true, ""hmcSupported"": true, ""hmcState"": ""DisabledInMetadata"",
      ""partitions"": [ { ""letter"": ""E:"", ""sizeBytes"": 400000000000, ""freeBytes"": 1 } ] }
  ]
}";

        /// <summary>
        /// Runs before every test, so the drives file exists by the time Scan builds its
        /// DeviceManager.
        /// </summary>
        public ManagedTdkTests()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "NativeTdkDrives.json"), Drives);
        }

        /// <summary>
        /// Recursive delete, since the folder is not empty: it holds at least the drives file.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A new DeviceManager on every call, so each call rescans and shows what earlier features
        /// changed. The list also holds sub-device entries, which Drive and the RAID test filter
        /// out through SubDeviceSub.
        /// </summary>
        private List<IDevice> Scan()
        {
            var manager = new DeviceManager(folder);
            manager.Scan();
            return manager.GetDevices();
        }

        /// <summary>
        /// Skips SubDeviceSub entries that share the serial; First throws if no top-level drive has
        /// it. The cast is needed because the feature constructors take Device.
        /// </summary>
        private Device Drive(string serial) => (Device)Scan().First(d => d.SerialNumber == serial && !d.SubDeviceSub);

        /// <summary>
        /// Must be called before execute so an early stop is not missed; TrySetResult ignores any
        /// further raise.
        /// </summary>
        private static Task<object> Stopped(FeatureBase feature)
        {
            var stopped = new TaskCompletionSource<object>();
            feature.StoppedEvent += sender => stopped.TrySetResult(sender);
            return stopped.Task;
        }

        [Fact]
        public void Identify_GivesTheTemperatureThresholdsInKelvin()
        {
            var identify = new Identify(Drive("S1"), Identify.IdentifyTarget.DiskOrController, false);

            identify.execute();

            var items = identify.DeviceInformationItems;
            // The thresholds are 70 °C and 85 °C in the JSON; adding 273 gives 343 K and 358 K,
            // reported as strings.
            Assert.Equal("343", items.Single(i => i.Description == "Warning Composite Temperature Threshold").Value);
            Assert.Equal("358", items.Single(i => i.Description == "Critical Composite Temperature Threshold").Value);
            Assert.Equal("NV1", items.Single(i => i.Description == "Model Number").Value);
        }

        [Fact]
        public async Task SelfTest_RunsToCompletionAndLogsNoErrors()
        {
            var drive = Drive("S1");
            var test = new DeviceSelfTest(drive, DeviceSelfTestBase.TypeEnum.Short, true);
            var stopped = Stopped(test);

            test.execute();
            // WaitAsync throws TimeoutException after 10 s, so a stuck self-test fails the test
            // instead of hanging it.
            await stopped.WaitAsync(TimeSpan.FromSeconds(10));

            Assert.True(test.Pass);
            Assert.Equal(100, test.Progress);
            test.GetPreviousResults(out var results);
            var last = results.First();
            Assert.Equal((DeviceSelfTestBase.TypeEnum.Short, DeviceSelfTestBase.ResultEnum.NoErrors), (last.TestType, last.Result));
            // The drive is free again for the next feature.
            Assert.Equal(1, drive.getSemaphore().CurrentCount);
        }

        [Fact]
        public async Task SelfTest_Cancelled_AbortsTheTest()
        {
            var test = new DeviceSelfTest(Drive("S1"), DeviceSelfTestBase.TypeEnum.Extended, true);
            var stopped = Stopped(test);

            test.execute();
            // Lets the 30 s extended test get under way before cancel, so the abort lands during
            // the run.
            await Task.Delay(300);
            test.cancel();
            await stopped.WaitAsync(TimeSpan.FromSeconds(10));

            // A cancelled test counts as neither pass nor fail, and its single logged result is
            // AbortedCommand.
            Assert.False(test.Pass);
            Assert.False(test.Fail);
            test.GetPreviousResults(out var results);
            Assert.Equal(DeviceSelfTestBase.ResultEnum.AbortedCommand, results.Single().Result);
        }

        [Fact]
        public void Raid_VolumeCreatedThenDeleted()
        {
            // Only top-level drives, in scan order; the create call below with ids 1 and 2 yields
            // members S2 and S3.
            var drives = Scan().Where(d => !d.SubDeviceSub).Cast<Device>().ToList();
            var raid = new RaidManager(drives);
            IEnumerable<uint> compatible = null;
            // The compatible set comes back as the single id 2; S1 has no raidCapable flag.
            Assert.True(raid.GetCompatibleDrives(1, ref compatible).IsSuccess);
            Assert.Equal(new uint[] { 2 }, compatible);

            var id = Guid.Empty;
            Assert.True(raid.CreateVolume(new uint[] { 1, 2 }, 1, 64, ref id).IsSuccess);

            var devices = Scan();
            var volume = (Device)devices.Single(d => d.IntelRAIDArray);
            // The size 400000000000 equals S3's capacity, the smaller of the two members (S2 has
            // 500000000000). The default name is Volume1, and level 1 and strip 64 are the values
            // passed to CreateVolume.
            Assert.Equal((id, "Volume1", 1u, 64u, 400000000000L), (volume.RaidVolumeId, volume.ModelNumber, volume.RaidLevel, volume.RaidStripSize, volume.PhysicalDriveSize));
            Assert.Equal(new[] { "S2", "S3" }, volume.Members.Select(m => m.SerialNumber));
            Assert.True(volume.Members.All(m => m.RAIDMember));
            // The member's partition went with the volume.
            Assert.DoesNotContain(devices, d => d.PartitionLetter == "E");
            bool migrating = false;
            var type = RaidMigrationType.Unknown;
            uint progress = 0;
            // Right after creation the volume reports a migration of type Initializing.
            Assert.True(raid.GetMigrationInfo(id, ref migrating, ref type, ref progress).IsSuccess);
            Assert.Equal((true, RaidMigrationType.Initializing), (migrating, type));

            Assert.True(raid.RenameVolume(id, "Data").IsSuccess);
            // The new name shows on a fresh scan as the volume's ModelNumber.
            Assert.Equal("Data", Scan().Single(d => d.IntelRAIDArray).ModelNumber);

            Assert.True(raid.DeleteVolume(id).IsSuccess);

            // After deletion neither the volume nor any member flag remains, and deleting the same
            // id again fails.
            devices = Scan();
            Assert.DoesNotContain(devices, d => d.IntelRAIDArray);
            Assert.DoesNotContain(devices, d => d.RAIDMember);
            Assert.False(raid.DeleteVolume(id).IsSuccess);
        }

        [Fact]
        public void HealthScan_RunsAndFreesTheDrive()
        {
            var drive = Drive("S1");
            var scan = new HealthScan(drive, false);

            // The checks follow execute directly, so this test relies on HealthScan finishing and
            // releasing the drive's semaphore within the call.
            scan.execute();

            Assert.True(scan.Pass);
            Assert.Equal(1, drive.getSemaphore().CurrentCount);
        }

        [Fact]
        public void SecureErase_ErasesADataDriveAndOffersTheOsDrive()
        {
            // The OS drive S1 is offered for erase (CanEnable), but only the data drive S3 is
            // actually erased here.
            Assert.True(new SecureErase(Drive("S1"), false, true).CanEnable);

            var data = new SecureErase(Drive("S3"), false, true);
            data.execute();
            Assert.True(data.Pass);
            Assert.Equal(100, data.Progress);
            // A fresh scan shows S3 without its E: partition.
            Assert.False(Drive("S3").HasChildPartitions);
        }

        [Fact]
        public void OverProvisioning_IsEnabledAtTheChosenSizeAndDisabled()
        {
            var uop = new UserOverProvisioning(Drive("S1"));

            // 150000000000 bytes out of S1's 1000000000000; the status reads back exactly that
            // size.
            Assert.True(uop.Enable(150000000000).IsSuccess);

            bool enabled = false;
            ulong size = 0;
            uop.GetOverProvisioningStatus(ref enabled, ref size);
            Assert.Equal((true, 150000000000UL), (enabled, size));

            Assert.True(uop.Disable(true).IsSuccess);
            uop.GetOverProvisioningStatus(ref enabled, ref size);
            Assert.False(enabled);
        }

        [Fact]
        public void Hinting_GivesEachPathItsOwnResult()
        {
            var hinting = new UserAssistedHintingManaged(Drive("S3"));
            Assert.True(hinting.Enable().IsSuccess);
            var file = Path.Combine(folder, "NativeTdkDrives.json");
            // The same existing file twice plus a missing one. Results follow input order, the
            // repeat comes back InvalidParameter, and only one hint is stored.
            IEnumerable<string> paths = new[] { file, Path.Combine(folder, "missing.bin"), file };
            var results = new List<UserAssitedHintingRequest>();

            Assert.True(hinting.AddHint(ref paths, ref results).IsSuccess);

            Assert.Equal(new[] { UserAssitedHintingFileResult.Success, UserAssitedHintingFileResult.FileNotFound, UserAssitedHintingFileResult.InvalidParameter },
                results.Select(r => r.Result));
            var files = new List<string>();
            hinting.GetFileHints(ref files);
            Assert.Equal(new[] { file }, files);
            // S2 lacks hintingSupported, so CanRun fails for it.
            Assert.False(new UserAssistedHintingManaged(Drive("S2")).CanRun().IsSuccess);
        }

        [Fact]
        public void HostMemoryCache_IsEnabled()
        {
            var cache = new HostMemoryCache(Drive("S3"));
            // S3 declares hmcSupported with HMC in state DisabledInMetadata, and Enable succeeds
            // from that state.
            Assert.True(cache.CanRun().IsSuccess);

            Assert.True(cache.Enable().IsSuccess);
        }
    }
}
