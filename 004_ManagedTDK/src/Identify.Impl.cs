/*
 * Reads a drive's raw identify data through the toolkit and turns it into display items using
 * fixed field tables. doWork reads the data, picks the ATA, NVMe controller or NVMe namespace
 * table, and converts each field with toItem; runWorkerCompleted then sets Pass or Fail. Items for
 * the namespace target and for the other targets are kept in separate lists, and
 * DeviceInformationItems returns the one matching the target. A list is replaced only by a
 * successful read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// Reads identify data and lists its fields: ATA IDENTIFY DEVICE (WordLow and WordHigh are
    /// word numbers) or NVMe Identify controller or namespace (they are byte offsets).
    /// </summary>
    public partial class Identify
    {
        /// <summary>
        /// How toItem renders a field's bytes: as decimal, as hex, as plain ASCII, as byte-swapped
        /// ATA text, or as the NVMe version triple.
        /// </summary>
        private enum Format { Dec, Hex, Ascii, AtaString, Version }

        /// <summary>
        /// Low and High are inclusive; Bits names bits from bit 0 upward, one name per bit, and
        /// only the listed bits get items.
        /// </summary>
        private struct Field
        {
            public uint Low;
            public uint High;
            public string Description;
            public Format Format;
            public string[] Bits;

            public Field(uint low, uint high, string description, Format format, params string[] bits)
            {
                Low = low;
                High = high;
                Description = description;
                Format = format;
                Bits = bits;
            }
        }

        /// <summary>
        /// NVMe Identify Controller fields, in byte offsets; for example, Serial Number from 4 to
        /// 23 is 20 bytes.
        /// </summary>
        private static readonly Field[] nvmeControllerFields =
        {
            new Field(0, 1, "PCI Vendor ID", Format.Hex),
            new Field(2, 3, "PCI Subsystem Vendor ID", Format.Hex),
            new Field(4, 23, "Serial Number", Format.Ascii),
            new Field(24, 63, "Model Number", Format.Ascii),
            new Field(64, 71, "Firmware Revision", Format.Ascii),
            new Field(72, 72, "Recommended Arbitration Burst", Format.Dec),
            new Field(77, 77, "Maximum Data Transfer Size", Format.Dec),
            new Field(78, 79, "Controller ID", Format.Dec),
            new Field(80, 83, "Version", Format.Version),
            new Field(256, 257, "Optional Admin Command Support", Format.Hex,
                "Security Send and Security Receive", "Format NVM", "Firmware Commit and Firmware Image Download", "Namespace Management", "Device Self-test"),
            new Field(260, 260, "Firmware Updates", Format.Hex, "First firmware slot is read only"),
            new Field(261, 261, "Log Page Attributes", Format.Hex,
                "SMART / Health log per namespace", "Commands Supported and Effects log"),
            new Field(266, 267, "Warning Composite Temperature Threshold", Format.Dec),
            new Field(268, 269, "Critical Composite Temperature Threshold", Format.Dec),
            new Field(272, 275, "Host Memory Buffer Preferred Size", Format.Dec),
            new Field(280, 295, "Total NVM Capacity", Format.Dec),
            new Field(296, 311, "Unallocated NVM Capacity", Format.Dec),
            new Field(516, 519, "Number of Namespaces", Format.Dec),
            new Field(520, 521, "Optional NVM Command Support", Format.Hex,
                "Compare", "Write Uncorrectable", "Dataset Management", "Write Zeroes", "Save and Select in Features", "Reservations", "Timestamp"),
            new Field(525, 525, "Volatile Write Cache", Format.Hex, "Volatile write cache present"),
        };

        /// <summary>
        /// NVMe Identify Namespace fields, in byte offsets.
        /// </summary>
        private static readonly Field[] nvmeNamespaceFields =
        {
            new Field(0, 7, "Namespace Size", Format.Dec),
            new Field(8, 15, "Namespace Capacity", Format.Dec),
            new Field(16, 23, "Namespace Utilization", Format.Dec),
            new Field(24, 24, "Namespace Features", Format.Hex, "Thin provisioning"),
            new Field(25, 25, "Number of LBA Formats", Format.Dec),
            new Field(26, 26, "Formatted LBA Size", Format.Dec),
            new Field(48, 63, "NVM Capacity", Format.Dec),
            new Field(128, 131, "LBA Format 0 Support", Format.Hex),
        };

        /// <summary>
        /// ATA fields, in word numbers; for example, Serial Number words 10 to 19 become bytes 20
        /// to 39.
        /// </summary>
        private static readonly Field[] ataFields =
        {
            new Field(10, 19, "Serial Number", Format.AtaString),
            new Field(23, 26, "Firmware Revision", Format.AtaString),
            new Field(27, 46, "Model Number", Format.AtaString),
            new Field(60, 61, "Total Number of User Addressable Logical Sectors (28-bit)", Format.Dec),
            new Field(82, 82, "Command Set Supported", Format.Hex, "SMART feature set", "Security feature set"),
            new Field(100, 103, "Total Number of User Addressable Logical Sectors (48-bit)", Format.Dec),
            new Field(128, 128, "Security Status", Format.Hex, "Security supported", "Security enabled", "Security locked", "Security frozen"),
            new Field(169, 169, "Data Set Management Support", Format.Hex, "TRIM supported"),
            new Field(217, 217, "Nominal Media Rotation Rate", Format.Dec),
        };

        /// <summary>
        /// Items for the ATA or NVMe controller target; namespace items go to namespaceIdItems.
        /// </summary>
        private List<DeviceInformationItem> deviceItems = new List<DeviceInformationItem>();

        public unsafe Identify(Device device, IdentifyTarget target, [MarshalAs(UnmanagedType.U1)] bool createBackgroundWorker)
        {
            this.device = device;
            if (this.device == null)
            {
                throw new NullReferenceException("Null device parameter.");
            }

            this.identifyTarget = target;
            this.IsCanceled = false;
            this.IsComplete = false;
            this.IsRunning = false;
            // Both lists start empty, so DeviceInformationItems is not null before the first read.
            this.namespaceIdItems = new List<DeviceInformationItem>();

            // Native object; onFinalize destroys it.
            this.identify = tdk.features.identify.Identify.Create(device.getDevice());

            this.worker = null;
            if (createBackgroundWorker)
            {
                this.worker = new BackgroundWorker();
                this.worker.DoWork += new DoWorkEventHandler(this.doWork);
                this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.runWorkerCompleted);
            }
        }

        ~Identify()
        {
            Dispose(false);
        }

        /// <summary>The fields of the last run's identify data, for the target asked for.</summary>
        public override List<DeviceInformationItem> DeviceInformationItems
        {
            get { return identifyTarget == IdentifyTarget.NvmeNamespace ? namespaceIdItems : deviceItems; }
        }

        private unsafe void doWork(object sender, DoWorkEventArgs e)
        {
            var status = new Status();
            // The toolkit gives the buffer size, and the buffer stays pinned while the native read
            // fills it.
            uint size = identify->GetDataSize();
            var data = new byte[size];
            fixed (byte* buffer = data)
            {
                // The target enum is passed as its integer value.
                identify->Read(status.getStatus(), (int)identifyTarget, buffer, size);
            }

            if (status.IsSuccess)
            {
                bool nvme = identify->IsNvme();
                // A non-NVMe drive always gets the ATA table, whatever the target.
                var fields = !nvme ? ataFields : identifyTarget == IdentifyTarget.NvmeNamespace ? nvmeNamespaceFields : nvmeControllerFields;
                var items = fields.Select(f => toItem(data, f, !nvme)).ToList();
                // Data and items are replaced only on success, so a failed read leaves the
                // previous run's results in place.
                this.identifyData = data;
                if (identifyTarget == IdentifyTarget.NvmeNamespace)
                {
                    this.namespaceIdItems = items;
                }
                else
                {
                    this.deviceItems = items;
                }
            }
            this.Status = status;
        }

        private void runWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Pass only when doWork set a successful status.
            this.Pass = this.Status != null && this.Status.IsSuccess;
            this.Fail = !this.Pass;
            this.IsRunning = false;
            this.IsComplete = true;
            this.OnStopped();
        }

        private static DeviceInformationItem toItem(byte[] data, Field field, bool ata)
        {
            // ATA fields count in 16-bit words, NVMe fields in bytes.
            int start = (int)(ata ? field.Low * 2 : field.Low);
            // The range is inclusive: ATA words 60 to 61 give start 120 and length 4, and NVMe
            // bytes 80 to 83 give start 80 and length 4.
            int length = (int)(ata ? (field.High - field.Low + 1) * 2 : field.High - field.Low + 1);
            var bytes = new byte[length];
            // Bytes are copied out, so the ATA swap below works on the copy and not on the shared
            // identify data.
            Array.Copy(data, start, bytes, 0, length);

            // Read as little-endian and unsigned, so bytes[0] is the lowest byte; 0x86 then 0x80
            // makes 0x8086.
            var number = new System.Numerics.BigInteger(bytes, isUnsigned: true);
            string value;
            switch (field.Format)
            {
                case Format.Ascii:
                    // Trim removes surrounding whitespace, such as padding.
                    value = Encoding.ASCII.GetString(bytes).Trim();
                    break;
                case Format.AtaString:
                    // ATA strings keep two characters per word with the first one in the high
                    // byte, so each pair is swapped before decoding.
                    for (int i = 0; i + 1 < length; i += 2)
                    {
                        (bytes[i], bytes[i + 1]) = (bytes[i + 1], bytes[i]);
                    }
                    value = Encoding.ASCII.GetString(bytes).Trim();
                    break;
                case Format.Hex:
                    // Leading zeros from the formatting are trimmed, then padded back to two
                    // digits per byte: two bytes 0x86 0x80 give 0x8086, and zero gives 0x0000.
                    value = "0x" + number.ToString("X" + (length * 2)).TrimStart('0').PadLeft(length * 2, '0');
                    break;
                case Format.Version:
                    // Bytes 2 and 3 form the major number, byte 1 the minor and byte 0 the
                    // tertiary, so bytes 00 04 01 00 give 1.4.0.
                    value = $"{bytes[2] | (bytes[3] << 8)}.{bytes[1]}.{bytes[0]}";
                    break;
                default:
                    // The whole field as one decimal number, such as the 16 bytes of Total NVM
                    // Capacity.
                    value = number.ToString();
                    break;
            }

            var item = new DeviceInformationItem
            {
                WordLow = field.Low,
                WordHigh = field.High,
                Description = field.Description,
                Value = value,
                Type = field.Format.ToString(),
            };
            // One bit entry per named bit; for example, Security Status 0x0005 gives bits 0 and 2
            // the value 1 and bit 1 the value 0.
            for (int bit = 0; bit < field.Bits.Length; bit++)
            {
                item.Bits.Add(new DeviceInformationItemBit
                {
                    BitLow = (uint)bit,
                    BitHigh = (uint)bit,
                    Name = "Bit " + bit,
                    Description = field.Bits[bit],
                    Value = ((number >> bit) & 1).ToString(),
                    Type = "Bit",
                });
            }
            return item;
        }

        private unsafe void onFinalize()
        {
            if (identify != null)
            {
                tdk.features.identify.Identify.Destroy(identify);
                // Set to null afterwards, so a repeat call does nothing.
                identify = null;
            }
        }
    }
}
