using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// Finds the drives and RAID volumes through the toolkit. GetDevices lists each drive followed
    /// by its partitions, then the RAID volumes; it is empty until the first scan.
    /// </summary>
    public class DeviceManager : IDeviceManager
    {
        private readonly string folderPath;
        private List<IDevice> devices = new List<IDevice>();
        /// <summary>One semaphore per drive (by serial number), kept across scans.</summary>
        private readonly Dictionary<string, SemaphoreSlim> semaphores = new Dictionary<string, SemaphoreSlim>();
        private readonly object scanLock = new object();

        /// <param name="folderPath">The application's data folder, which the toolkit is given on each scan.</param>
        public DeviceManager(string folderPath)
        {
            this.folderPath = folderPath;
        }

        /// <summary>The same scan as Scan, kept for callers of the older entry point.</summary>
        public void LegacyScan()
        {
            Scan();
        }

        public unsafe void Scan()
        {
            lock (scanLock)
            {
                var found = new List<IDevice>();
                var drives = new List<Device>();
                var volumes = new List<Device>();

                foreach (var handle in tdk.core.DeviceScanner.Scan(folderPath))
                {
                    var native = (tdk.core.Device*)handle;
                    var info = native->GetInfo();
                    if (info == null)
                    {
                        tdk.core.Device.Destroy(native);
                        continue;
                    }
                    var key = info.Serial ?? "";
                    if (!semaphores.TryGetValue(key, out var semaphore))
                    {
                        semaphore = new SemaphoreSlim(1, 1);
                        semaphores[key] = semaphore;
                    }
                    var device = new Device(native, semaphore);
                    (device.IntelRAIDArray ? volumes : drives).Add(device);
                }

                foreach (var drive in drives.OrderBy(d => d.DeviceNumber))
                {
                    found.Add(drive);
                    var partitions = drive.NativePartitions.Select(p => new Device(drive, p)).ToList();
                    drive.SubDeviceCount = partitions.Count;
                    found.AddRange(partitions);
                }

                foreach (var volume in volumes.OrderBy(v => v.DeviceNumber))
                {
                    volume.Members = drives.Where(d => volume.RaidMemberNumbers.Contains(d.DeviceNumber)).Cast<IDevice>().ToList();
                    found.Add(volume);
                }

                devices = found;
            }
        }

        public List<IDevice> GetDevices()
        {
            lock (scanLock)
            {
                return devices.ToList();
            }
        }
    }
}
