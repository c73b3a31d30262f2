/*
 * Builds one entry per physical disk reported by WMI, with its controller and partitions.
 * Controller details come from joining WMI association, controller and signed-driver records by
 * PNP device ID. For disks behind a controller whose name contains a fixed string, extra data is
 * read straight from the device. Firmware telemetry and HMC status are fetched by sending NVMe
 * pass-through IOCTLs through a SCSI device opened on the disk's SCSI port.
 */
using ClientApp.Dto;
using TestSuite.Wmi;
using Serilog;
using IoctlDispatcher;
using IoctlDispatcher.DriverTypes.Dictionary;
using IoctlDispatcher.DriverTypes.Nvm;
using IoctlDispatcher.Devices;
using IoctlDispatcher.SrbControlCodes.IntelNvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;


namespace TeltaNia.Collectors
{
    internal class PhysicalDiskCollector : ICollector
    {
        private const string LanberoDiskModelStr = "LANBERO";

        public void Collect(TelemetryDto data)
        {
            // GetPhysicalDisksInfo is lazy, so this ToList is what actually runs the WMI and
            // device queries.
            data.PhysicalDisks = GetPhysicalDisksInfo().ToList();
        }

        private IEnumerable<PhysicalDiskDto> GetPhysicalDisksInfo()
        {
            foreach (var disk in Win32DiskDrive.GetPhysicalDisks())
            {
                var controller = GetStorageController(disk.PNPDeviceID);

                // For interfaces starting with NVMe, the text after those four characters becomes
                // the version; for example, "NVMe1.4" gives "1.4". Firmware telemetry needs both
                // the controller name and the disk model to match. HMC status needs only the
                // controller match, and other disks get "NO_DATA".
                yield return new PhysicalDiskDto
                {
                    Model = disk.Model,
                    SerialNumber = disk.SerialNumber,
                    FwVersion = disk.FirmwareRevision,
                    Interface = disk.InterfaceType,
                    NvmeVersion = disk.InterfaceType.ToString().StartsWith("NVMe") ? disk.InterfaceType.Substring(4) : "",
                    Controller = controller,
                    Partitions = GetPartitions(disk.Partitions).ToList(),
                    FwTelemetry = IsLanberoController(controller) && IsLanberoDisk(disk) ? GetFirmwareTelemetry(disk) : "",
                    HmcStatus = IsLanberoController(controller) ? GetHmcStatus(disk).ToString() : "NO_DATA"
                };
            }
        }

        /// <summary>
        /// Case-insensitive substring match, done by lower-casing both sides.
        /// </summary>
        private static bool IsLanberoController(StorageControllerDto storageControllerDto)
        {
            return storageControllerDto.ControllerName.ToLower().Contains("lanbero");
        }

        private static bool IsLanberoDisk(Win32DiskDrive diskDrive) 
        { 
            return diskDrive.Model.ToString().ToLower().Contains(PhysicalDiskCollector.LanberoDiskModelStr.ToLower());
        }

        private StorageControllerDto GetStorageController(string pnpDeviceId)
        {
            // WMI association paths escape backslashes as double backslashes, so they are
            // collapsed before the disk's PNP ID is searched for in the Dependent path.
            var controllerDevice = Win32ScsiControllerDevice.GetAllControllersDevices()
                .FirstOrDefault(x => x.Dependent.Replace(@"\\", @"\").Contains(pnpDeviceId));
            // A disk with no controller association gets a controller with an empty name, which
            // the name checks treat as a non-match.
            if (controllerDevice == null)
            {
                return new StorageControllerDto() { ControllerName = string.Empty };
            }
            // The association's Antecedent path is matched against each controller's PNP ID. The
            // driver version comes from the signed-driver entry with the same device ID.
            var controller = Win32ScsiController.GetAllControllers()
                .FirstOrDefault(x => controllerDevice.Antecedent.Replace(@"\\", @"\").Contains(x.PNPDeviceID));
            var win32PnPSignedDriver = Win32PnPSignedDriver.GetScsiPnPSignedDrivers()
                .Where(x => x.DeviceID == controller.PNPDeviceID)
                .FirstOrDefault();

            return new StorageControllerDto()
            {
                ControllerName = controller.Name,
                Manufacturer = controller.Manufacturer,
                Status = controller.Status,
                DriverName = controller.DriverName,
                Version = win32PnPSignedDriver.DriverVersion
            };
        }

        private IEnumerable<PartitionDto> GetPartitions(IEnumerable<Win32DiskPartition> partitions)
        {
            foreach (var partition in partitions)
            {
                yield return new PartitionDto
                {
                    Size = Convert.ToDouble(partition.Size),
                    Bootable = partition.Bootable,
                    BootPartition = partition.BootPartition,
                    Name = partition.Name,
                    TypeIsGpt = partition.TypeIsGpt,
                    BlockSize = Convert.ToDouble(partition.BlockSize),
                    StartingOffset = Convert.ToDouble(partition.StartingOffset)
                };
            }
        }

        private string GetFirmwareTelemetry(Win32DiskDrive disk)
        {
            try
            {
                // The disk's SCSI port selects the device to open. Any exception, including
                // reading Value of a port that has none or a failed IOCTL, ends in the catch and
                // returns an empty string.
                using (var scsiDevice = new ScsiDevice(DICTIONARY_CONTROLLER_TYPE.DICTIONARY_CONTROLLER_TYPE_SCSI, Convert.ToInt32(disk.ScsiPort)))
                {
                    var ethTelemetryParams = new NvmePassThroughCommandQueryGetLogPageTelemetry(new ScsiAddress((byte)disk.ScsiPort.Value, 0, 0, 0), (byte)NVME_PASS_THROUGH_TELEMETRY_IDENTIFIER.NVME_PASS_THROUGH_TELEMETRY_IDENTIFIER_FW);
                    scsiDevice.SendIoctl(ethTelemetryParams, false, true);

                    // The raw log page from the output buffer is returned as Base64 text.
                    return Convert.ToBase64String(ethTelemetryParams.OutBuffer.LogPage.Buffer);
                }
            }
            catch 
            {
                return String.Empty;
            }
        }

        private HMC_STATUS GetHmcStatus(Win32DiskDrive disk)
        {
            try
            {
                using (var scsiDevice = new ScsiDevice(DICTIONARY_CONTROLLER_TYPE.DICTIONARY_CONTROLLER_TYPE_SCSI, Convert.ToInt32(disk.ScsiPort)))
                {
                    // Uses the same pass-through path as the firmware telemetry but returns the
                    // status field of the HMC reply. Failures give HMC_STATUS_UNKNOWN.
                    var hmcStatusParams = new NvmePassThroughHmcGetStatus(new ScsiAddress((byte)disk.ScsiPort.Value, 0, 0, 0));
                    scsiDevice.SendIoctl(hmcStatusParams, false, true);

                    return hmcStatusParams.OutBuffer.HmcStatus.Status;
                }
            }
            catch
            {
                // HMC_STATUS_UNKNOWN, probably scsiport cannot be fetch.
                return HMC_STATUS.HMC_STATUS_UNKNOWN;
            }
        }
    }
}
