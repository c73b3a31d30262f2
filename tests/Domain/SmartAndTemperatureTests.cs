/*
 * Tests SMART rating and temperature handling with fake executors that serve Identify thresholds
 * and SMART values. NVMe thresholds reach the use cases through
 * NvmeDiskTemperatureThresholdProvider, which reads Identify items and falls back to defaults when
 * Identify fails. SATA thresholds come from SataDiskTemperatureThresholdProvider. The class also
 * checks the temperature and transfer speed converters, and counters that must survive failing
 * providers.
 */
using System;
using System.Collections.Generic;
using Domain.DataInterfaces;
using Domain.Entities;
using Domain.Interfaces;
using Domain.UseCases;
using Xunit;

namespace Tests.Domain
{
    public class SmartAndTemperatureTests
    {
        /// <summary>
        /// The two Identify items carry the warning and critical composite thresholds in kelvin;
        /// for example, "358" and "363" become 85 and 90 °C.
        /// </summary>
        private static FakeFeatureExecutor ExecutorWithThresholds(string warning, string critical) => new()
        {
            Identify = (type, device) => new List<IIdentifyItemEntity>
            {
                new IdentifyItemEntity(type, 266, 267, "Warning Composite Temperature Threshold", warning, "", new()),
                new IdentifyItemEntity(type, 268, 269, "Critical Composite Temperature Threshold", critical, "", new()),
            },
        };

        [Fact]
        public void SmartAttributesAreReadAndRatedAgainstTheDriveThresholds()
        {
            var executor = ExecutorWithThresholds("340", "350");
            // A composite temperature of 345 K lies between the warning threshold of 340 and the
            // critical threshold of 350.
            executor.Smart = device => new List<ISmartEntity>
            {
                new SmartEntity(SmartName.CompositTemperature, "345"),
                new SmartEntity(SmartName.AvailableSpare, "10"),
                new SmartEntity(SmartName.AvailableSpareThreshold, "10"),
                new SmartEntity(SmartName.MediaReadOnly, "False"),
                new SmartEntity(SmartName.PowerOnHours, "1200"),
            };
            var mapper = new FakeDeviceMapper { Devices = { new DeviceDto { DeviceNumber = 2 } } };
            var logger = new NullLogger();
            var showSmart = new ShowSmartInfoUseCase(logger, mapper, (smarts, n) => new DriveSmartsEntity(smarts, n), new PerformDeviceSmartUseCase(logger, executor));
            var status = new GetSmartStatusUseCase(new NvmeDiskTemperatureThresholdProvider(logger, executor), logger);

            var drive = showSmart.PopulateSmartInformation(2);
            // The spare threshold is expected to come from the AvailableSpareThreshold entity,
            // "10" becoming byte 10.
            var threshold = status.GetAvailableSpareTreshold(drive.Smarts);

            Assert.Equal(2u, drive.DeviceNumber);
            Assert.Equal((byte?)10, threshold);
            // Expected in list order: 345 K is Warning, spare 10 at threshold 10 is Critical, the
            // threshold entry is not rated, MediaReadOnly False is Ok, and PowerOnHours is not
            // rated.
            Assert.Equal(new SmartStatus?[] { SmartStatus.Warning, SmartStatus.Critical, null, SmartStatus.Ok, null },
                drive.Smarts.ConvertAll(s => status.GetSmartStatus(2, s, threshold)));
            // A temperature equal to the critical threshold counts as Critical.
            Assert.Equal(SmartStatus.Critical, status.GetSmartStatus(2, new SmartEntity(SmartName.CompositTemperature, "350"), threshold));
            // Without a spare threshold, AvailableSpare cannot be rated and comes back Unknown.
            Assert.Equal(SmartStatus.Unknown, status.GetSmartStatus(2, new SmartEntity(SmartName.AvailableSpare, "50"), null));
        }

        [Theory]
        [InlineData(70, TemperatureState.Critical)]
        [InlineData(65, TemperatureState.Warning)]
        [InlineData(20, TemperatureState.Normal)]
        [InlineData(10, TemperatureState.Cold)]
        [InlineData(double.MinValue, TemperatureState.Unknown)]
        public void SataTemperatureStatesFollowTheKelvinThresholds(double celsius, TemperatureState expected)
        {
            // With warning 65 and critical 70 °C, the cases show that each boundary value falls
            // into the higher state; double.MinValue, which marks an unread temperature, gives
            // Unknown.
            var validate = new ValidateDiskTemperatureUseCase(0, new SataDiskTemperatureThresholdProvider());

            Assert.Equal(expected, validate.GetTemperatureState(celsius));
            Assert.Equal(65, validate.GetWarningTemperatureThreshold());
            Assert.Equal(70, validate.GetCriticalTemperatureThreshold());
        }

        [Fact]
        public void NvmeThresholdsComeFromIdentifyOrFallBackToDefaults()
        {
            var fromIdentify = new ValidateDiskTemperatureUseCase(1, new NvmeDiskTemperatureThresholdProvider(new NullLogger(), ExecutorWithThresholds("358", "363")));
            // Identify throws here, so the provider is expected to fall back to 75 and 80 °C.
            var unreadable = new ValidateDiskTemperatureUseCase(1, new NvmeDiskTemperatureThresholdProvider(new NullLogger(), new FakeFeatureExecutor { Identify = (t, d) => throw new InvalidOperationException() }));

            Assert.Equal((85d, 90d), (fromIdentify.GetWarningTemperatureThreshold(), fromIdentify.GetCriticalTemperatureThreshold()));
            Assert.Equal((75d, 80d), (unreadable.GetWarningTemperatureThreshold(), unreadable.GetCriticalTemperatureThreshold()));
            // 76 °C is above the fallback warning threshold of 75.
            Assert.Equal(TemperatureState.Warning, unreadable.GetTemperatureState(76));
        }

        [Fact]
        public void AnUnreadableTemperatureIsShownAsUnknown()
        {
            var counter = new DiskTemperatureCounter(new NullLogger(), new BrokenTemperatureProvider());

            var value = counter.GetValue();

            // The provider's exception is expected to be caught, and double.MinValue returned in
            // its place.
            Assert.Equal(double.MinValue, value);
        }

        [Fact]
        public void TemperatureAndTransferSpeedUnitsConvert()
        {
            var temperature = new TemperatureConverter();
            var speed = new TransferSpeedConverter();

            // Fahrenheit is C × 9 / 5 + 32, so 100 gives 212; the third expected value uses the
            // same formula so that floating-point results match exactly.
            Assert.Equal(new[] { 0, 212, 32 + 36.5 * 9 / 5 }, temperature.ConvertValues(new() { 0, 100, 36.5 }, TemperatureUnit.Fahrenheit));
            Assert.Equal(new[] { 0, 100d }, temperature.ConvertValues(new() { 0, 212 }, TemperatureUnit.Celsius));
            // Converting to megabytes divides by 1024 (2048 gives 2, 512 gives 0.5), and
            // converting to kilobytes multiplies by 1024.
            Assert.Equal(new[] { 2, 0.5 }, speed.ConvertValues(new() { 2048, 512 }, TransferSpeedUnit.MegabytesPerS));
            Assert.Equal(new[] { 2048d }, speed.ConvertValues(new() { 2 }, TransferSpeedUnit.KilobytesPerS));
            // Assert.Throws matches the exact type, so the undefined unit 7 must raise
            // System.Exception itself.
            Assert.Throws<Exception>(() => speed.ConvertValues(new() { 1 }, (TransferSpeedUnit)7));
            // A raw 3 × 1024 = 3072 is expected to read as 3, a division by 1024.
            Assert.Equal(3, new DiskPerformanceCounter(new NullLogger(), new BytesCounter(3 * 1024)).GetValue());
        }

        private class BrokenTemperatureProvider : IDiskTemperatureProvider
        {
            public bool IsEnabled => true;
            public double GetDiskTemperatureCelsius() => throw new InvalidOperationException("no sensor");
        }

        /// <summary>
        /// A counter provider that returns the fixed value it was given.
        /// </summary>
        private class BytesCounter : IDiskPerformanceCounterProvider
        {
            private readonly float _value;
            public BytesCounter(float value) { _value = value; }
            public int DiskId => 0;
            public float GetValue() => _value;
        }
    }
}
