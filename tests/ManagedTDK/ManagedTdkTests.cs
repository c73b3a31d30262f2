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
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ManagedTdkTests", Guid.NewGuid().ToString("N"));

        private const string Drives = @"{
  ""drives"": [
    { ""model"": ""NV1"", ""serial"": ""S1"", ""firmware"": ""NV100A"", ""capacityBytes"": 1000000000000, ""bus"": ""NVMe"",
      ""isOsDrive"": true, ""temperatureCelsius"": 41, ""untrimmedBytes"": 100000000000, ""overProvisioningSupported"": true, ""firmwareImage"": ""fw/nv1.fw"", ""firmwareSlotBytes"": 1024,
      ""partitions"": [
        { ""label"": ""EFI"", ""fileSystem"": ""FAT32"", ""sizeBytes"": 100000000, ""freeBytes"": 50000000, ""type"": ""GptSystemEfi"" },
        { ""letter"": ""C:"", ""label"": ""OS"", ""sizeBytes"": 900000000000, ""freeBytes"": 400000000000 } ],
      ""smart"": { ""criticalWarning"": 6, ""availableSpare"": 97, ""percentageUsed"": 3, ""powerOnHours"": 1234,
                   ""dataUnitsWritten"": 18446744073709551615, ""temperatureSensorsCelsius"": [ 40, 52 ] },
      ""identify"": { ""warningTemperatureThresholdCelsius"": 70, ""criticalTemperatureThresholdCelsius"": 85 },
      ""selfTest"": { ""shortSeconds"": 0.3, ""extendedSeconds"": 30 } },
    { ""model"": ""NV2"", ""serial"": ""S2"", ""firmware"": ""200A"", ""capacityBytes"": 500000000000, ""bus"": ""NVMe"",
      ""raidCapable"": true, ""firmwareImage"": ""fw/nv1.fw"",
      ""selfTest"": { ""shortSeconds"": 30, ""extendedSeconds"": 30, ""failingSegment"": 1, ""failingLba"": 4096 } },
    { ""model"": ""NV3"", ""serial"": ""S3"", ""firmware"": ""300A"", ""capacityBytes"": 400000000000, ""bus"": ""NVMe"",
      ""raidCapable"": true, ""hintingSupported"": true, ""hmcSupported"": true, ""hmcState"": ""DisabledInMetadata"",
      ""partitions"": [ { ""letter"": ""E:"", ""sizeBytes"": 400000000000, ""freeBytes"": 1 } ] }
  ]
}";

        public ManagedTdkTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "fw"));
            File.WriteAllText(Path.Combine(folder, "NativeTdkDrives.json"), Drives);
            File.WriteAllText(Path.Combine(folder, "fw", "nv1.fw"), "TDKFW\nmodel=NV1\nfirmware=NV100B\nbootloader=B7\nreboot=true\n\npayload");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private List<IDevice> Scan()
        {
            var manager = new DeviceManager(folder);
            manager.Scan();
            return manager.GetDevices();
        }

        private Device Drive(string serial) => (Device)Scan().First(d => d.SerialNumber == serial && !d.SubDeviceSub);

        private static Task<object> Stopped(FeatureBase feature)
        {
            var stopped = new TaskCompletionSource<object>();
            feature.StoppedEvent += sender => stopped.TrySetResult(sender);
            return stopped.Task;
        }

        [Fact]
        public void Scan_ListsEachDriveFollowedByItsPartitions()
        {
            var devices = Scan();

            Assert.Equal(new[] { "S1", "S1", "S1", "S2", "S3", "S3" }, devices.Select(d => d.SerialNumber));
            var drive = devices[0];
            Assert.Equal(("NV1", "NV100A", 1000000000000L, true, 2), (drive.ModelNumber, drive.Firmware, drive.PhysicalDriveSize, drive.IsNVMe, drive.SubDeviceCount));
            Assert.True(drive.HasChildPartitions && drive.IsOsDrive);
            var os = devices[2];
            Assert.True(os.SubDeviceSub);
            Assert.Equal((0u, "C", 900000000000L, 400000000000L, PartitionTypes.GptBasicData), (os.DeviceNumber, os.PartitionLetter, os.PartitionSize, os.PartitionFreeSpace, os.PartitionType));
            Assert.Equal(PartitionTypes.GptSystemEfi, devices[1].PartitionType);
            Assert.False(devices[3].HasChildPartitions);
        }

        [Fact]
        public void Smart_DecodesTheHealthLog()
        {
            var smart = new Smart(Drive("S1"), false);

            smart.execute();

            Assert.True(smart.Pass);
            Assert.Equal((ushort)(41 + 273), smart.CompositTemperature);
            Assert.Equal((ushort)(52 + 273), smart.TemperatureSensor2);
            Assert.Equal((97, 3), (smart.AvailableSpare, smart.LifePercentageUsed));
            Assert.Equal(1234UL, smart.PowerOnHours.Low);
            Assert.Equal((ulong.MaxValue, 0UL), (smart.DataUnitsWritten.Low, smart.DataUnitsWritten.High));
            var warnings = smart.CriticalWarnings;
            Assert.Equal((false, true, true, false), (warnings.AvailableSpaceBelowThreshold, warnings.TemperaturePassedThreshold, warnings.ReliabilityDegraded, warnings.MediaReadOnly));
        }

        [Fact]
        public void Identify_GivesTheTemperatureThresholdsInKelvin()
        {
            var identify = new Identify(Drive("S1"), Identify.IdentifyTarget.DiskOrController, false);

            identify.execute();

            var items = identify.DeviceInformationItems;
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
            await Task.Delay(300);
            test.cancel();
            await stopped.WaitAsync(TimeSpan.FromSeconds(10));

            Assert.False(test.Pass);
            Assert.False(test.Fail);
            test.GetPreviousResults(out var results);
            Assert.Equal(DeviceSelfTestBase.ResultEnum.AbortedCommand, results.Single().Result);
        }

        [Fact]
        public async Task SelfTest_FailingSegment_FailsWithTheFailingLba()
        {
            var test = new DeviceSelfTest(Drive("S2"), DeviceSelfTestBase.TypeEnum.Short, true);
            var stopped = Stopped(test);

            test.execute();
            await stopped.WaitAsync(TimeSpan.FromSeconds(10));

            Assert.True(test.Fail);
            test.GetPreviousResults(out var results);
            var last = results.Single();
            Assert.Equal((DeviceSelfTestBase.ResultEnum.FailedSegment, (byte)1, true, 4096L), (last.Result, last.SegmentNumber, last.FailingLbaValid, last.FailingLba));
        }

        [Fact]
        public void FirmwareUpdate_InstallsTheImageAndAsksForARestart()
        {
            var update = new FirmwareUpdate(Drive("S1"), false);
            bool restartPrompt = false;
            update.ShowRestartPromptEvent += () => restartPrompt = true;
            Assert.True(update.FirmwareAvailable);
            Assert.Equal("NV100B", update.TargetFirmwareShort);

            update.execute();

            Assert.True(update.Pass);
            Assert.Equal(100, update.Progress);
            Assert.True(restartPrompt && update.ForceRestartRequired);
            Assert.False(update.FirmwareAvailable);
            Assert.Equal("NV100B", Drive("S1").Firmware);
            Assert.False(new FirmwareUpdate(Drive("S1"), false).FirmwareAvailable);
        }

        [Fact]
        public void FirmwareUpdate_ImageThatDoesNotFit_IsRefused()
        {
            // The image is made for NV1; NV2 refuses it and keeps its firmware.
            var otherModel = new FirmwareUpdate(Drive("S2"), false);
            Assert.False(otherModel.FirmwareAvailable);
            otherModel.execute();
            Assert.True(otherModel.Fail);
            Assert.Equal("ImageModelMismatch", otherModel.Status.Message);
            Assert.Equal("200A", Drive("S2").Firmware);

            // An image larger than the firmware slot is refused too.
            File.AppendAllText(Path.Combine(folder, "fw", "nv1.fw"), new string('x', 2048));
            var tooLarge = new FirmwareUpdate(Drive("S1"), false);
            Assert.False(tooLarge.FirmwareAvailable);
            tooLarge.execute();
            Assert.Equal("ImageTooLarge", tooLarge.Status.Message);
            Assert.Equal("NV100A", Drive("S1").Firmware);
        }

        [Fact]
        public void Raid_VolumeCreatedThenDeleted()
        {
            var drives = Scan().Where(d => !d.SubDeviceSub).Cast<Device>().ToList();
            var raid = new RaidManager(drives);
            IEnumerable<uint> compatible = null;
            Assert.True(raid.GetCompatibleDrives(1, ref compatible).IsSuccess);
            Assert.Equal(new uint[] { 2 }, compatible);

            var id = Guid.Empty;
            Assert.True(raid.CreateVolume(new uint[] { 1, 2 }, 1, 64, ref id).IsSuccess);

            var devices = Scan();
            var volume = (Device)devices.Single(d => d.IntelRAIDArray);
            Assert.Equal((id, "Volume1", 1u, 64u, 400000000000L), (volume.RaidVolumeId, volume.ModelNumber, volume.RaidLevel, volume.RaidStripSize, volume.PhysicalDriveSize));
            Assert.Equal(new[] { "S2", "S3" }, volume.Members.Select(m => m.SerialNumber));
            Assert.True(volume.Members.All(m => m.RAIDMember));
            // The member's partition went with the volume.
            Assert.DoesNotContain(devices, d => d.PartitionLetter == "E");
            bool migrating = false;
            var type = RaidMigrationType.Unknown;
            uint progress = 0;
            Assert.True(raid.GetMigrationInfo(id, ref migrating, ref type, ref progress).IsSuccess);
            Assert.Equal((true, RaidMigrationType.Initializing), (migrating, type));

            Assert.True(raid.RenameVolume(id, "Data").IsSuccess);
            Assert.Equal("Data", Scan().Single(d => d.IntelRAIDArray).ModelNumber);

            Assert.True(raid.DeleteVolume(id).IsSuccess);

            devices = Scan();
            Assert.DoesNotContain(devices, d => d.IntelRAIDArray);
            Assert.DoesNotContain(devices, d => d.RAIDMember);
            Assert.False(raid.DeleteVolume(id).IsSuccess);
        }

        [Fact]
        public void Raid_RefusesTheOsDriveAndAWrongMemberCount()
        {
            var raid = new RaidManager(Scan().Where(d => !d.SubDeviceSub).Cast<Device>().ToList());
            var id = Guid.Empty;

            Assert.False(raid.CreateVolume(new uint[] { 0, 1 }, 0, 64, ref id).IsSuccess);
            Assert.False(raid.CreateVolume(new uint[] { 1, 2 }, 5, 64, ref id).IsSuccess);
            Assert.Equal(Guid.Empty, id);
            Assert.DoesNotContain(Scan(), d => d.IntelRAIDArray);
        }

        [Fact]
        public void HealthScan_WorksHealthAndLifeOutOfTheSmartLog()
        {
            var drive = Drive("S1");
            var scan = new HealthScan(drive, false);

            scan.execute();

            // Reliability degraded and temperature warnings cost 40 and 10.
            Assert.Equal((true, 50, 97), (scan.Pass, scan.Health, scan.Life));
            Assert.Equal(1, drive.getSemaphore().CurrentCount);
        }

        private string NamespaceUtilization(Device drive)
        {
            var identify = new Identify(drive, Identify.IdentifyTarget.NvmeNamespace, false);
            identify.execute();
            return identify.DeviceInformationItems.Single(i => i.Description == "Namespace Utilization").Value;
        }

        [Fact]
        public void Trim_ReleasesTheBlocksNotInUse()
        {
            var drive = Drive("S1");
            Assert.Equal((600050000000L / 512).ToString(), NamespaceUtilization(drive));
            var trim = new Optimizer(drive, false);
            Assert.Null(trim.LastRun);

            trim.execute();

            Assert.True(trim.Pass);
            Assert.NotNull(trim.LastRun);
            Assert.Equal((500050000000L / 512).ToString(), NamespaceUtilization(drive));
        }

        [Fact]
        public void SecureErase_ErasesADataDriveButNotTheOsDrive()
        {
            var os = new SecureErase(Drive("S1"), false, true);
            Assert.True(os.CanEnable);
            os.execute();
            Assert.True(os.Fail);
            Assert.True(Drive("S1").HasChildPartitions);

            var data = new SecureErase(Drive("S3"), false, true);
            data.execute();
            Assert.True(data.Pass);
            Assert.Equal(100, data.Progress);
            Assert.False(Drive("S3").HasChildPartitions);
        }

        [Fact]
        public void OverProvisioning_ShrinksThePartitionWhenUnallocatedSpaceIsShort()
        {
            var uop = new UserOverProvisioning(Drive("S1"));
            ulong min = 0, noShrink = 0, max = 0;
            Assert.True(uop.EstimateAvailableSpace(ref min, ref noShrink, ref max).IsSuccess);
            Assert.Equal((10000000000UL, 99900000000UL, 499900000000UL), (min, noShrink, max));

            Assert.True(uop.Enable(150000000000).IsSuccess);

            bool enabled = false;
            ulong size = 0;
            uop.GetOverProvisioningStatus(ref enabled, ref size);
            Assert.Equal((true, 150000000000UL), (enabled, size));
            var partitions = Scan().Where(d => d.SerialNumber == "S1" && d.SubDeviceSub).ToList();
            Assert.Equal(849900000000L, partitions.Single(p => p.PartitionLetter == "C").PartitionSize);
            Assert.Equal(PartitionTypes.GptLanberoUserOverprovisioning, partitions.Last().PartitionType);
            Assert.False(uop.Enable(max + 1).IsSuccess);

            Assert.True(uop.Disable(true).IsSuccess);
            Assert.Equal(999900000000L, Scan().Single(d => d.PartitionLetter == "C").PartitionSize);
        }

        [Fact]
        public void Hinting_GivesEachPathItsOwnResult()
        {
            var hinting = new UserAssistedHintingManaged(Drive("S3"));
            Assert.True(hinting.Enable().IsSuccess);
            var file = Path.Combine(folder, "NativeTdkDrives.json");
            IEnumerable<string> paths = new[] { file, Path.Combine(folder, "missing.bin"), file };
            var results = new List<UserAssitedHintingRequest>();

            Assert.True(hinting.AddHint(ref paths, ref results).IsSuccess);

            Assert.Equal(new[] { UserAssitedHintingFileResult.Success, UserAssitedHintingFileResult.FileNotFound, UserAssitedHintingFileResult.InvalidParameter },
                results.Select(r => r.Result));
            var files = new List<string>();
            hinting.GetFileHints(ref files);
            Assert.Equal(new[] { file }, files);
            Assert.False(new UserAssistedHintingManaged(Drive("S2")).CanRun().IsSuccess);
        }

        [Fact]
        public void HostMemoryCache_EnableWaitsForAReboot()
        {
            var cache = new HostMemoryCache(Drive("S3"));
            Assert.True(cache.CanRun().IsSuccess);

            Assert.True(cache.Enable().IsSuccess);

            cache.GetHmcState(out var state);
            Assert.Equal(HmcStatusEnum.RebootPendingAfterEnablingInMetadata, state);
            new HostMemoryCache(Drive("S2")).GetHmcState(out state);
            Assert.Equal(HmcStatusEnum.NotSupportedOrCapableDrive, state);
        }
    }
}
