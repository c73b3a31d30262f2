/*
 * Builds the data access layer over simulated drives: a fresh temporary folder receives the
 * machine JSON as NativeTdkDrives.json, and DeviceManager reads the drives from that folder. The
 * DeviceMapper and its FeatureExecutor are then given factory delegates that wrap each drive in
 * the matching feature or DTO. Tests can write further files into Folder, such as a firmware image
 * or a rewritten machine file, and then call Scan; Dispose removes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Data.Access;
using Domain.DataInterfaces;
using Domain.Entities;
using Domain.Interfaces;
using ManagedTDK;
using ManagedTDK.Interfaces;
using TdkDevice = ManagedTDK.Device;

namespace Tests.DataAccess
{
    // The real DeviceMapper and DeviceMapper.FeatureExecutor, joined as DataAccessModule joins
    // them, over the drive stand-in reading a machine this test writes as JSON into its own folder.
    internal sealed class SimulatedDrives : IDisposable
    {
        /// <summary>
        /// The tests over the stand-in run one at a time: a feature made without a drive (RAID
        /// boot) works on the machine of the latest scan, whichever test made it.
        /// </summary>
        public const string Collection = "Drive stand-in";

        public SimulatedDrives(string machineJson)
        {
            // A GUID per instance keeps the machines of separate tests in separate folders.
            Folder = Path.Combine(Path.GetTempPath(), "dataaccess-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "NativeTdkDrives.json"), machineJson);

            // DeviceManager reads the JSON from Folder, so the file must be written before the
            // mapper is built.
            Mapper = new DeviceMapper(Logger, new DeviceManager(Folder),
                tdkDevice => new StorageDeviceDto(tdkDevice),
                tdkPartition => new PartitionDto(tdkPartition),
                () => new RaidDto());
            // The executor works on the mapper's scanned drives. Its factories receive each drive
            // through the domain device interface and cast it back to the drive type, so a device
            // of any other type throws InvalidCastException. Only the two identify types have a
            // target; any other value is rejected with ArgumentException.
            Executor = new DeviceMapper.FeatureExecutor(
                Mapper,
                new SystemInformation(false),
                (device, useBackgroundWorker) => new HealthScan((TdkDevice)device, useBackgroundWorker),
                device => new HostMemoryBuffer((TdkDevice)device),
                (device, type) => type switch
                {
                    IdentifyType.DiskOrController => new Identify((TdkDevice)device, Identify.IdentifyTarget.DiskOrController, false),
                    IdentifyType.Namespace => new Identify((TdkDevice)device, Identify.IdentifyTarget.NvmeNamespace, false),
                    _ => throw new ArgumentException("Identify type not matching")
                },
                (device, dstTestType, useBackgroundWorker) => new DeviceSelfTest((TdkDevice)device, dstTestType, useBackgroundWorker),
                result => new DeviceSelfTestResultDto(result),
                (device, bgWorker) => new RunningFeature(new PerformanceBooster((TdkDevice)device, bgWorker)),
                (device, bgWorker, scanType) => new RunningFeature(new DeviceSelfTest((TdkDevice)device, scanType, bgWorker)),
                device => new Smart((TdkDevice)device, false),
                smartBase => new SmartDiskTemperatureProvider(smartBase),
                (name, rawData) => new SmartEntity(name, rawData),
                (device, bgWorker) => new RunningFeature(new Optimizer((TdkDevice)device, bgWorker)),
                device => new Optimizer((TdkDevice)device, true),
                device => new HostMemoryCache((TdkDevice)device),
                cache => new FastLaneDataProvider(cache),
                (device, useBackgroundWorker) => new FirmwareUpdate((TdkDevice)device, useBackgroundWorker),
                firmwareUpdate => new FirmwareUpdateProvider(firmwareUpdate),
                (device, bgWorker) => new RunningFeature(new SecureErase((TdkDevice)device, bgWorker, true)),
                (freq, lastRun, lastScheduledRun) => new TrimDto(freq, lastRun, lastScheduledRun),
                (identifyType, wordLow, wordHigh, desc, value, type, bits) => new IdentifyItemEntity(identifyType, wordLow, wordHigh, desc, value, type, bits),
                bit => new BitItemEntity(bit.BitLow, bit.BitHigh, bit.Description, bit.Value, bit.Name, bit.Type),
                device => new UserOverProvisioning((TdkDevice)device),
                uop => new UserOverprovisioningProvider(uop),
                device => new CustomizeFastLaneDataProvider(new UserAssistedHintingManaged((TdkDevice)device), status => new OperationStatus(status)),
                tdkDevices => new RaidProvider(new RaidManager(tdkDevices.Cast<TdkDevice>().ToList()), status => new OperationStatus(status)),
                new RaidBootProvider(new RaidBootSupport(), status => new OperationStatus(status)),
                null,
                null);
        }

        /// <summary>
        /// A single NullLogger is shared by every instance and by the tests that build use cases
        /// themselves.
        /// </summary>
        public static global::Tests.Domain.NullLogger Logger { get; } = new global::Tests.Domain.NullLogger();

        public string Folder { get; }

        public DeviceMapper Mapper { get; }

        public DeviceMapper.FeatureExecutor Executor { get; }

        public void Dispose()
        {
            try
            {
                // The recursive delete removes the machine file and any file a test added; an
                // IOException, such as one caused by a file still held open, leaves the folder
                // behind rather than failing the test.
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
