/*
 * Tests the drive list and driver information use cases over the fake device mapper. The first
 * test checks that capacities are turned into gigabytes and that partitions keep their order. The
 * second checks how the installed driver's provider and version are read, and when the packaged
 * driver described by the test's IDriverApiProvider is offered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using Domain.Entities;
using Domain.Interfaces;
using Domain.UseCases;
using Xunit;

namespace Tests.Domain
{
    public class DriveInfoTests
    {
        /// <summary>
        /// Gb is 2^30 bytes, so the expected gigabyte figures are binary units.
        /// </summary>
        private const long Gb = 1024L * 1024 * 1024;

        // Built the way EntitiesModule.StorageDeviceModelCreator builds it.
        private static IStorageDeviceEntity CreateEntity(IStorageDeviceDto dto, IList<IPartitionDto> parts)
            => new StorageDeviceEntity(dto, parts.Select(p => (IPartitionEntity)new PartitionEntity(p)).ToList());

        [Fact]
        public void DrivesAreListedWithTheirPartitionsInGigabytes()
        {
            var mapper = new FakeDeviceMapper();
            mapper.Devices.Add(new DeviceDto { DeviceNumber = 3, ModelNumber = "NVMe 1", PhysicalDriveSize = 512 * Gb, IsOsDrive = true });
            // Partition D has no label or type and is entirely free.
            mapper.Partitions[3] = new List<PartDto>
            {
                new() { PartitionLetter = "C", PartitionLabel = "OS", PartitionSize = 100 * Gb, PartitionFreeSpace = 40 * Gb, PartitionType = PartitionType.GptBasicData },
                new() { PartitionLetter = "D", PartitionSize = 200 * Gb, PartitionFreeSpace = 200 * Gb },
            };

            var useCase = new ShowDriveInfoUseCase(new NullLogger(), mapper, CreateEntity);

            Assert.True(useCase.PopulateStorageDevices(out var drives));
            var drive = Assert.Single(drives);
            Assert.Equal((3u, "NVMe 1", true), (drive.DeviceNumber, drive.ProductName, drive.IsOsDrive));
            // The third argument is the number of decimal places compared.
            Assert.Equal(512, drive.TotalCapacityGb, 6);
            // Used space is (100 − 40) from C plus (200 − 200) from D, which gives 60.
            Assert.Equal(60, drive.UsedSpaceGb, 6);
            // Unallocated space is 512 minus the partition totals 100 + 200, which gives 212.
            Assert.Equal(212, drive.UnallocatedCapacityGb, 6);
            Assert.Equal(new[] { "C", "D" }, drive.Partitions.Select(p => p.Letter));
            // Partition C: 100 total, 100 − 40 = 60 used, 40 free.
            Assert.Equal((100d, 60d, 40d), (drive.Partitions[0].TotalSizeGb, drive.Partitions[0].UsedSizeGb, drive.Partitions[0].FreeSizeGb));
        }

        [Fact]
        public void PackagedDriverIsOfferedOnlyToDrivesItsInfLists()
        {
            var mapper = new FakeDeviceMapper();
            // Device 0 lists PCI\CC_010802 among its compatible IDs, which the fake INF lists as
            // well.
            mapper.Devices.Add(new DeviceDto { DeviceNumber = 0, DriverProvider = "Microsoft", DriverVersion = "10.0.1", HardwareIds = { "PCI\\X" }, CompatibleIds = { "PCI\\CC_010802" } });
            // The lower-case provider "intel corp" is expected to map to ProviderType.Intel, and
            // the empty version string to a null Version.
            mapper.Devices.Add(new DeviceDto { DeviceNumber = 1, DriverProvider = "intel corp", DriverVersion = "", HardwareIds = { "PCI\\Y" } });
            var useCase = new ShowDriverInfoUseCase(new NullLogger(), mapper, (dto, version, type) => new DriverEntity(dto, version, type), new DriverApi());

            Assert.True(useCase.PopulateDriverEntities(out var drivers));
            // "10.0.1" is expected to parse to Version(10, 0, 1).
            Assert.Equal((ProviderType.Microsoft, new Version(10, 0, 1)), (drivers[0].Installed.ProviderType, drivers[0].Installed.Version));
            // Device 0 is offered the packaged driver as Lanbero 2.1 because one of its IDs
            // matches the INF.
            Assert.Equal((ProviderType.Lanbero, new Version(2, 1)), (drivers[0].New.ProviderType, drivers[0].New.Version));
            Assert.Equal(ProviderType.Intel, drivers[1].Installed.ProviderType);
            Assert.Null(drivers[1].Installed.Version);
            // Device 1 has only PCI\Y, which the INF does not list, so no new driver is expected.
            Assert.Null(drivers[1].New);
        }

        /// <summary>
        /// Serves itself as the driver DTO with one INF device ID and version 2.1; installing
        /// throws, so the tests must not trigger an install.
        /// </summary>
        private class DriverApi : IDriverApiProvider, IDriverDto
        {
            public bool IsDriverAvailable => true;
            public IDriverDto GetDriverDto() => this;
            public Task<bool> InstallDriverAsync(bool forceOnDevice) => throw new NotImplementedException();
            public IEnumerable<string> InfDeviceIds => new[] { "PCI\\CC_010802" };
            public Version InfDriverVersion => new Version(2, 1);
        }
    }
}
