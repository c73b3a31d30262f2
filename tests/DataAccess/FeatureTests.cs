/*
 * Runs features through the feature executor over simulated drives: TRIM with its schedule set
 * through the domain use case, and a short self-test whose failing result is read back along with
 * the logged history. It also covers a firmware update from an image file in the machine folder,
 * creating, renaming and listing a RAID volume, and enabling RAID boot. Each test describes its
 * machine in JSON, and the mapper must Scan again before its DTOs show changes a feature has made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Domain.Interfaces;
using Domain.UseCases;
using Xunit;

namespace Tests.DataAccess
{
    [Collection(SimulatedDrives.Collection)]
    public class FeatureTests
    {
        [Fact]
        public async Task TrimRunsAndItsScheduleIsSetThroughThePartitions()
        {
            using var machine = new SimulatedDrives(@"{ ""drives"": [ { ""deviceNumber"": 0, ""model"": ""NV1"", ""serial"": ""S1"", ""bus"": ""NVMe"",
              ""untrimmedBytes"": 4294967296,
              ""partitions"": [ { ""letter"": ""C:"", ""sizeBytes"": 1000000000 }, { ""letter"": ""E:"", ""sizeBytes"": 1000000000 } ] } ] }");
            var before = machine.Executor.GetTrimDto(0);
            Assert.Equal((ScheduleFrequency.Disabled, (DateTime?)null, (DateTime?)null), (before.ScheduleFrequency, before.LastTrimRun, before.LastTrimScheduledRun));

            var trim = machine.Executor.GetTrimFeature(0);
            await trim.Execute();
            Assert.True(trim.Pass && trim.IsComplete && !trim.IsRunning);

            // The use case is given a drive number, while the executor's own SetTrimScheduler
            // takes a partition letter, as the "Z" call below shows.
            new TrimSchedulerUseCase(SimulatedDrives.Logger, machine.Executor, machine.Mapper).SetTrimScheduler(0, ScheduleFrequency.Weekly);
            var after = machine.Executor.GetTrimDto(0);
            Assert.Equal(ScheduleFrequency.Weekly, after.ScheduleFrequency);
            Assert.NotNull(after.LastTrimRun);
            Assert.Equal(after.LastTrimRun, after.LastTrimScheduledRun);
            // No partition on this drive has the letter Z, so the executor refuses it.
            Assert.Throws<ArgumentException>(() => machine.Executor.SetTrimScheduler("Z", ScheduleFrequency.Daily));
        }

        [Fact]
        public async Task ASelfTestRunsAndItsResultIsReadBack()
        {
            // shortSeconds of 0.3 keeps the short test brief; failingSegment and failingLba make
            // it end in a segment failure, and the log already holds one earlier result.
            using var machine = new SimulatedDrives(@"{ ""drives"": [ { ""deviceNumber"": 0, ""model"": ""NV1"", ""serial"": ""S1"", ""bus"": ""NVMe"",
              ""smart"": { ""powerOnHours"": 500 },
              ""selfTest"": { ""shortSeconds"": 0.3, ""failingSegment"": 2, ""failingLba"": 1234,
                              ""log"": [ { ""type"": 2, ""result"": 0, ""powerOnHours"": 300 } ] } } ] }");
            var device = machine.Mapper.GetStorageDeviceDto(0);
            Assert.True(machine.Executor.IsDstSupported(0));

            await machine.Executor.GetDiagnosticScanFeature(device, DiagnosticScanType.Short).Execute();

            var results = new List<IDiagnosticScanResultDto>();
            // Results are added to the caller's list newest first: the test just run, then the
            // logged entry.
            Assert.True(machine.Executor.GetDeviceSelfTestLastResults(0, results));
            Assert.Equal(2, results.Count);
            var newest = results[0];
            // The new result's power-on hours, 500, come from the SMART data, while the logged
            // entry keeps its own 300.
            Assert.Equal((DiagnosticScanType.Short, DiagnosticScanResultType.FailedSegment, (byte)2, 500L, true, 1234L),
                (newest.TestType, newest.ResultType, newest.SegmentNumber, newest.PowerOnHours, newest.FailingLbaValid, newest.FailingLba));
            // Type 2 and result 0 in the log read back as Extended and NoErrors.
            Assert.Equal((DiagnosticScanType.Extended, DiagnosticScanResultType.NoErrors, 300L), (results[1].TestType, results[1].ResultType, results[1].PowerOnHours));
        }

        [Fact]
        public async Task FirmwareIsUpdatedToTheShippedImage()
        {
            using var machine = new SimulatedDrives(@"{ ""drives"": [ { ""deviceNumber"": 0, ""model"": ""NV1"", ""serial"": ""S1"", ""bus"": ""NVMe"",
              ""firmware"": ""002C"", ""firmwareImage"": ""NV1_004C.fw"" } ] }");
            // The image named by firmwareImage must exist in the machine folder; its header names
            // model NV1 and firmware 004C, which becomes the target.
            System.IO.File.WriteAllText(System.IO.Path.Combine(machine.Folder, "NV1_004C.fw"), "TDKFW\nmodel=NV1\nfirmware=004C\nreboot=false\n\n0123456789ABCDEF\n");
            var provider = machine.Executor.GetFirmwareUpdateProvider(0);
            Assert.Equal((FirmwareUpdateStatus.OutOfDate, "004C", "002C"), (provider.GetUpdateStatus(), provider.GetTargetFirmware(), provider.GetCurrentFirmware()));

            await provider.ExecuteUpdateAsync();

            Assert.Equal((FirmwareUpdateStatus.UpdatePass, 100, "004C"), (provider.GetUpdateStatus(), provider.GetUpdateProgress(), provider.GetCurrentFirmware()));
            // The provider reports the new version at once, but the mapper's device DTO shows it
            // only after Scan, and a fresh provider then finds the drive UpToDate.
            machine.Mapper.Scan();
            Assert.Equal("004C", machine.Mapper.GetStorageDeviceDto(0).Firmware);
            Assert.Equal(FirmwareUpdateStatus.UpToDate, machine.Executor.GetFirmwareUpdateProvider(0).GetUpdateStatus());
        }

        [Fact]
        public void ARaidVolumeIsCreatedRenamedAndListed()
        {
            using var machine = new SimulatedDrives(@"{ ""raidBootSupported"": true, ""drives"": [
              { ""deviceNumber"": 0, ""model"": ""NV1"", ""serial"": ""S1"", ""bus"": ""NVMe"", ""capacityBytes"": 1000000000, ""raidCapable"": true },
              { ""deviceNumber"": 1, ""model"": ""NV2"", ""serial"": ""S2"", ""bus"": ""NVMe"", ""capacityBytes"": 2000000000, ""raidCapable"": true } ] }");
            // Both drives are raidCapable, and the machine sets raidBootSupported, which the boot
            // provider below relies on.
            var raid = machine.Executor.GetRaidProvider();
            Assert.True(raid.GetSupportedRaidTypes(out var types).IsSuccess);
            Assert.Equal(new[] { RaidType.Raid0, RaidType.Raid1 }, types);

            var created = raid.CreateRaid(new List<uint> { 0, 1 }, RaidType.Raid1, RaidStripSize.Size64kB, out var volumeId);
            Assert.True(created.IsSuccess, created.Message);
            Assert.True(raid.RenameRaid(volumeId, "Mirror").IsSuccess);
            machine.Mapper.Scan();

            var volume = Assert.Single(machine.Mapper.GetRaidDtos());
            // A Raid1 mirror over drives of 1,000,000,000 and 2,000,000,000 bytes reports
            // 1,000,000,000 bytes, the size of the smaller member.
            Assert.Equal((volumeId, "Mirror", RaidType.Raid1, RaidStripSize.Size64kB, 1000000000UL, 100),
                (volume.RaidId, volume.Name, volume.Type, volume.StripeSize, volume.Size, volume.Health));
            Assert.Equal(new uint[] { 0, 1 }, volume.Members.OrderBy(m => m));
            // Member drives are still listed as storage devices 0 and 1.
            Assert.Equal(new uint[] { 0, 1 }, machine.Mapper.GetStorageDevicesDto().Select(d => d.DeviceNumber));
            // RaidType.Unknown is refused with ArgumentException rather than a failed status.
            Assert.Throws<ArgumentException>(() => raid.CreateRaid(new List<uint> { 0, 1 }, RaidType.Unknown, RaidStripSize.Size64kB, out _));

            // RAID boot works on the machine of these drives.
            var boot = machine.Executor.GetRaidBootProvider();
            Assert.True(boot.Enable().IsSuccess);
            Assert.True(boot.GetStatus(out var bootStatus).IsSuccess);
            Assert.Equal(RaidBootStatus.RebootPending, bootStatus);
        }
    }
}
