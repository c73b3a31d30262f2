/*
 * Tests the trim use cases. TrimSchedulerUseCase applies one frequency to each partition of a
 * drive. ShowTrimUseCase lists trim only for drives whose trim feature can be enabled and pairs
 * each listed drive with a TrimEntity built from the executor's trim DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.DataInterfaces;
using Domain.Entities;
using Domain.Interfaces;
using Domain.UseCases;
using Domain.Utils;
using Xunit;

namespace Tests.Domain
{
    public class TrimTests
    {
        [Fact]
        public void ScheduleIsSetOnEveryPartitionEvenAfterOneFails()
        {
            var calls = new List<(string, ScheduleFrequency)>();
            var executor = new FakeFeatureExecutor
            {
                TrimScheduler = (letter, frequency) =>
                {
                    calls.Add((letter, frequency));
                    // Partition D throws, and E must still be scheduled, so a failure on one
                    // partition is expected not to stop the rest.
                    return letter != "D" ? true : throw new InvalidOperationException();
                },
            };
            // The [4] = initializer adds device 4's partitions to the existing Partitions
            // dictionary.
            var mapper = new FakeDeviceMapper { Partitions = { [4] = new() { new() { PartitionLetter = "C" }, new() { PartitionLetter = "D" }, new() { PartitionLetter = "E" } } } };

            new TrimSchedulerUseCase(new NullLogger(), executor, mapper).SetTrimScheduler(4, ScheduleFrequency.Weekly);

            // Calls are expected in partition order, each with Weekly.
            Assert.Equal(new[] { ("C", ScheduleFrequency.Weekly), ("D", ScheduleFrequency.Weekly), ("E", ScheduleFrequency.Weekly) }, calls);
        }

        [Fact]
        public void TrimIsListedOnlyForDrivesThatCanRunIt()
        {
            var logger = new NullLogger();
            var lastRun = new DateTime(2026, 1, 2);
            var executor = new FakeFeatureExecutor
            {
                TrimFeature = device => new FakeRunningFeature { CanEnable = device == 0 },
                Trim = device => new Trim { ScheduleFrequency = ScheduleFrequency.Monthly, LastTrimRun = lastRun },
            };
            var mapper = new FakeDeviceMapper { Devices = { new DeviceDto { DeviceNumber = 0 }, new DeviceDto { DeviceNumber = 1 } } };
            // As UseCasesModule.GetTrimUseCaseCreator joins them.
            var useCase = new ShowTrimUseCase(logger, mapper, executor,
                device => new ExclusiveRunnableUseCase(logger, executor.GetTrimFeature(device), (p, c, cat, code) => new FeatureResult(p, c, cat, code), device,
                    new BlockingOperationUseCase(new EventNotifier(), new List<uint> { device }, logger, FeatureName.Trim)),
                (device, dto) => new TrimEntity(device, dto));

            // A single entry is expected because device 1 is dropped when its feature cannot be
            // enabled.
            Assert.True(useCase.PopulateTrimUseCases(out var trims));
            var trim = Assert.Single(trims);
            // LastTrimRun.Value throws if LastTrimRun is null, so the entity must carry it over;
            // LastTrimScheduledRun is never set and stays null.
            Assert.Equal((0u, ScheduleFrequency.Monthly, lastRun, (DateTime?)null),
                (trim.deviceNumber, trim.trimEntity.ScheduleFrequency, trim.trimEntity.LastTrimRun.Value, trim.trimEntity.LastTrimScheduledRun));
        }

        /// <summary>
        /// A settable trim DTO returned by the fake executor.
        /// </summary>
        private class Trim : ITrimDto
        {
            public ScheduleFrequency ScheduleFrequency { get; set; }
            public DateTime? LastTrimRun { get; set; }
            public DateTime? LastTrimScheduledRun { get; set; }
        }
    }
}
