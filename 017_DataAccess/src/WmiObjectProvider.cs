using System;
using System.Management;
using Domain.DataInterfaces;

namespace Data.Access
{
    /// <summary>
    /// The temperature of a drive that has no NVMe health log (a SATA drive), read through WMI from
    /// the storage reliability counter of the physical disk with this number. Each read queries
    /// WMI again.
    /// </summary>
    public class WmiObjectProvider : IDiskTemperatureProvider
    {
        private const string StorageScope = @"root\Microsoft\Windows\Storage";
        private readonly int _diskIndex;
        private readonly WmiTemperatureExtractor _temperatureExtractor;

        public WmiObjectProvider(int diskIndex, WmiTemperatureExtractor temperatureExtractor)
        {
            ArgumentNullException.ThrowIfNull(temperatureExtractor);
            _diskIndex = diskIndex;
            _temperatureExtractor = temperatureExtractor;
        }

        /// <summary>
        /// Whether WMI has a reliability counter for the disk.
        /// </summary>
        public bool IsEnabled => GetReliabilityCounter() != null;

        /// <summary>
        /// Throws InvalidOperationException when WMI has no reliability counter for the disk.
        /// </summary>
        public double GetDiskTemperatureCelsius()
        {
            var reliabilityCounter = GetReliabilityCounter()
                ?? throw new InvalidOperationException($"No storage reliability counter for disk {_diskIndex}");
            return _temperatureExtractor.GetTemperatureCelsius(reliabilityCounter);
        }

        private ManagementBaseObject GetReliabilityCounter()
        {
            using var searcher = new ManagementObjectSearcher(StorageScope, $"SELECT * FROM MSFT_PhysicalDisk WHERE DeviceId = '{_diskIndex}'");
            foreach (ManagementObject disk in searcher.Get())
            {
                foreach (ManagementBaseObject reliabilityCounter in disk.GetRelated("MSFT_StorageReliabilityCounter"))
                {
                    return reliabilityCounter;
                }
            }

            return null;
        }
    }
}
