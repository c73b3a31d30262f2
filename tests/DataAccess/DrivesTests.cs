/*
 * Checks that DeviceMapper turns the drives described by a machine JSON file into storage device
 * and partition DTOs. It also checks that the mapper can pick out the NVMe drives or a single
 * drive by device number, that it reflects the file's new content after Scan, and that it refuses
 * a device number the machine lacks.
 */
using System;
using System.Linq;
using Domain.Interfaces;
using Xunit;

namespace Tests.DataAccess
{
    /// <summary>
    /// Sharing SimulatedDrives.Collection makes xUnit run these tests one at a time together with
    /// the other simulated-drive tests.
    /// </summary>
    [Collection(SimulatedDrives.Collection)]
    public class DrivesTests
    {
        /// <summary>
        /// Drive 0 is the NVMe OS drive, with an unlettered EFI partition and C:; drive 1 is a SATA
        /// drive with D:, and only drive 1 gives a driver version and hardware ids.
        /// </summary>
        private const string Machine = @"{
          ""drives"": [
            { ""deviceNumber"": 0, ""model"": ""NV1"", ""serial"": ""S-NV1"", ""firmware"": ""002C"", ""capacityBytes"": 1000000000000,
              ""bus"": ""NVMe"", ""pciLinkGen"": 4, ""pciLinkWidth"": 4, ""isOsDrive"": true, ""identify"": { ""vendorId"": 32902 },
              ""partitions"": [
                { ""label"": ""SYSTEM"", ""sizeBytes"": 104857600, ""freeBytes"": 70000000, ""type"": ""GptSystemEfi"" },
                { ""letter"": ""C:"", ""label"": ""Windows"", ""sizeBytes"": 900000000000, ""freeBytes"": 500000000000, ""type"": ""GptBasicData"" } ] },
            { ""deviceNumber"": 1, ""model"": ""SA1"", ""serial"": ""S-SA1"", ""firmware"": ""SA02"", ""capacityBytes"": 512000000000, ""bus"": ""SATA"",
              ""driverVersion"": ""10.0.1"", ""hardwareIds"": [ ""PCI\\VEN_1B36&DEV_0010"" ],
              ""partitions"": [ { ""letter"": ""D:"", ""label"": ""Data"", ""sizeBytes"": 512000000000, ""freeBytes"": 1000, ""type"": ""GptBasicData"" } ] }
          ]
        }";

        [Fact]
        public void DrivesAndTheirPartitionsAreMapped()
        {
            using var machine = new SimulatedDrives(Machine);

            var drives = machine.Mapper.GetStorageDevicesDto().ToList();
            Assert.Equal(new uint[] { 0, 1 }, drives.Select(d => d.DeviceNumber));
            var nvme = drives[0];
            // PhysicalDriveSize comes from capacityBytes, and IsNVMe from the NVMe bus value.
            Assert.Equal(("NV1", "S-NV1", "002C", 1000000000000L, true, true, 4u, 4u),
                (nvme.ModelNumber, nvme.SerialNumber, nvme.Firmware, nvme.PhysicalDriveSize, nvme.IsNVMe, nvme.IsOsDrive, nvme.PciLinkGenSpeed, nvme.PciLinkWidth));
            Assert.Equal(("10.0.1", "PCI\\VEN_1B36&DEV_0010"), (drives[1].DriverVersion, drives[1].HardwareIds.Single()));
            Assert.Equal("NV1", machine.Mapper.GetStorageNvmeDevicesDto().Single().ModelNumber);
            Assert.Equal("SA1", machine.Mapper.GetStorageDeviceDto(1).ModelNumber);

            var partitions = machine.Mapper.GetPartitionsDto(0).ToList();
            // A partition with no letter maps to an empty string, and "C:" maps to "C" with the
            // colon dropped.
            Assert.Equal(new[] { ("", "SYSTEM", PartitionType.GptSystemEfi), ("C", "Windows", PartitionType.GptBasicData) },
                partitions.Select(p => (p.PartitionLetter, p.PartitionLabel, p.PartitionType.Value)));
            Assert.Equal((900000000000L, 500000000000L), (partitions[1].PartitionSize, partitions[1].PartitionFreeSpace));
            Assert.Equal("D", machine.Mapper.GetPartitionsDto(1).Single().PartitionLetter);

            // A rescan sees the machine as its file describes it now: a drive gone, new firmware.
            System.IO.File.WriteAllText(System.IO.Path.Combine(machine.Folder, "NativeTdkDrives.json"),
                @"{ ""drives"": [ { ""deviceNumber"": 1, ""model"": ""SA1"", ""serial"": ""S-SA1"", ""firmware"": ""SA03"", ""bus"": ""SATA"" } ] }");
            // Scan rereads the rewritten file: drive 0, now absent, drops out, and drive 1 shows
            // firmware SA03.
            machine.Mapper.Scan();
            Assert.Equal(("SA1", "SA03"), machine.Mapper.GetStorageDevicesDto().Select(d => (d.ModelNumber, d.Firmware)).Single());
        }

        [Fact]
        public void AnUnknownDriveNumberIsRefused()
        {
            using var machine = new SimulatedDrives(Machine);

            // Device 7 is not in the machine, so both the mapper and the feature executor throw
            // ArgumentException instead of returning an empty result.
            Assert.Throws<ArgumentException>(() => machine.Mapper.GetStorageDeviceDto(7));
            Assert.Throws<ArgumentException>(() => machine.Executor.ExecuteSmart(7));
        }
    }
}
