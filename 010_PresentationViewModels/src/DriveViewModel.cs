/*
 * Turns one storage device entity into display-ready drive data. The constructor copies the
 * entity's identity, capacity and link fields, then runs helpers in a fixed order: partitions
 * (sorted, plus an unallocated row), host memory buffer state, a health scan, and an interface
 * label. The HMB texts are computed after PopulateHMB because they read the flags it sets. Display
 * texts come from the resource fetcher, and read and write performance counters are created for
 * the device number.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Domain.Interfaces;
using Domain.Utils;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class DriveViewModel : NotifyPropertyChanged, IDriveViewModel
    {
        private string _temperatureValue;
        private TemperatureState _temperatureStatus;
        private IResourceFetcher _resourceFetcher;
        /// <summary>
        /// Arguments are letter, total, used and free size in GB, label, and partition type; the
        /// unallocated row passes null as the type.
        /// </summary>
        private Func<string, double, double, double, string, PartitionType?, IPartitionViewModel> _partitionVmCreator;

        public DriveViewModel(
            IStorageDeviceEntity storageDeviceEntity,
            IDiskPerformanceCounterFactory diskPerformanceCounterFactory,
            IPerformHealthScanUseCase performHealthScanUseCase,
            IPerformHostMemoryBufferUseCase performHostMemoryBufferUseCase,
            ITemperatureCtrlViewModel temperatureCtrlViewModel,
            IResourceFetcher resourceFetcher,
            Func<string, double, double, double, string, PartitionType?, IPartitionViewModel> partitionVmCreator,
            IDriverEntity driverEntity)
        {
            ArgumentNullException.ThrowIfNull(storageDeviceEntity);
            ArgumentNullException.ThrowIfNull(diskPerformanceCounterFactory);
            ArgumentNullException.ThrowIfNull(performHealthScanUseCase);
            ArgumentNullException.ThrowIfNull(performHostMemoryBufferUseCase);
            ArgumentNullException.ThrowIfNull(temperatureCtrlViewModel);
            ArgumentNullException.ThrowIfNull(resourceFetcher);
            ArgumentNullException.ThrowIfNull(partitionVmCreator);
            ArgumentNullException.ThrowIfNull(driverEntity);

            _resourceFetcher = resourceFetcher;

            ProductName = storageDeviceEntity.ProductName;
            SerialNumber = storageDeviceEntity.SerialNumber;
            ControllerName = storageDeviceEntity.ControllerName;
            // A null driver version shows the dash resource text.
            DriverVersion = driverEntity.Version == null ? resourceFetcher.Fetch(ResourceKeys.DashText) : driverEntity.Version.ToString();
            DriverProvider = driverEntity.Provider;
            PCIeLinkGen = storageDeviceEntity.PCIeLinkGen;
            PCIeLinkWidth = storageDeviceEntity.PCIeLinkWidth;
            // Capacities are rounded to two decimals, e.g. 476.9378 becomes 476.94.
            TotalCapacity = Math.Round(storageDeviceEntity.TotalCapacityGb, 2);
            UnallocatedCapacity = Math.Round(storageDeviceEntity.UnallocatedCapacityGb, 2);
            UsedSpaceOnDisk = Math.Round(storageDeviceEntity.UsedSpaceGb, 2);
            IsNVMe = storageDeviceEntity.IsNVMe;
            IsOsDrive = storageDeviceEntity.IsOsDrive;
            // DiskType depends on IsHdd alone: any non-HDD drive is SSD here.
            DiskType = storageDeviceEntity.IsHdd ? DiskTypeEnum.HDD : DiskTypeEnum.SSD;
            DeviceNumber = storageDeviceEntity.DeviceNumber;
            // HDDs show only the HDD resource text, or empty if it is missing; every other drive
            // shows the drive-type text followed by the enum name SSD.
            DriveKind = storageDeviceEntity.IsHdd ? $"{resourceFetcher.Fetch(ResourceKeys.HDD) ?? ""}" : $"{resourceFetcher.Fetch(ResourceKeys.DriveTypeUpperCaseText)} {DiskType}";
            // Must be assigned before PopulatePartitions, which invokes it.
            _partitionVmCreator = partitionVmCreator;
            PopulatePartitions(storageDeviceEntity);
            PopulateHMB(storageDeviceEntity, performHostMemoryBufferUseCase);
            PopulateHealthScan(storageDeviceEntity, performHealthScanUseCase);
            // Relies on PCIeLinkGen and PCIeLinkWidth having been set above.
            PopulateInterface(storageDeviceEntity);
            TemperatureCtrlVM = temperatureCtrlViewModel;

            // Must run after PopulateHMB, because IsHmbSupported, IsHmbEnabled and HmbSizeMb all
            // feed these texts.
            HmbDisplayText = GetHmbDisplayText();
            // An unsupported drive shows the dash text but gets the no-HMB label as its tooltip.
            HmbTooltipText = IsHmbSupported ? HmbDisplayText : _resourceFetcher.Fetch(ResourceKeys.NoHmbLabel);


            PerfReadCounter = diskPerformanceCounterFactory.CreateInstance(storageDeviceEntity.DeviceNumber, DiskCounterType.ReadSpeed);
            PerfWriteCounter = diskPerformanceCounterFactory.CreateInstance(storageDeviceEntity.DeviceNumber, DiskCounterType.WriteSpeed);
        }

        public string ProductName { get; }
        public string SerialNumber { get; }
        public int DeviceHealth { get; private set; }
        public int DeviceLifeRemaining { get; private set; }
        public string ControllerName { get; }
        public string DriverVersion { get; }
        public string DriverProvider { get; }
        public int PCIeLinkGen { get; }
        public int PCIeLinkWidth { get; }
        public double TotalCapacity { get; }
        public double UnallocatedCapacity { get; }
        public bool IsNVMe { get; }
        public bool IsOsDrive { get; }
        public DiskTypeEnum DiskType { get; }
        public List<IPartitionViewModel> Partitions { get; private set; }
        /// <summary>
        /// Includes the unallocated row when one was added, so it can exceed the entity's partition
        /// count by one.
        /// </summary>
        public int PartitionsCount { get { return Partitions.Count; } }
        public IDiskPerformanceCounter PerfReadCounter { get; }
        public IDiskPerformanceCounter PerfWriteCounter { get; }

        public ITemperatureCtrlViewModel TemperatureCtrlVM { get; }
        public bool IsHmbSupported { get; private set; }
        /// <summary>
        /// True only when HMB is supported but not enabled; an unsupported drive counts as neither
        /// enabled nor disabled.
        /// </summary>
        public bool IsHmbDisabled { get { if (IsHmbSupported && !IsHmbEnabled) return true; return false; } }
        public bool IsHmbEnabled { get; private set; }
        public double HmbSizeMb { get; private set; }

        public uint DeviceNumber { get; private set; }
        public double UsedSpaceOnDisk { get; }
        public string DriveKind { get; private set; }
        public string HmbDisplayText { get; }
        public string HmbTooltipText { get; }
        public string Interface { get; private set; }

        /// <summary>
        /// Checks run in order: unsupported gives the dash, supported but off gives the disabled
        /// label, otherwise the enabled text plus the size with at most two decimals, e.g. 64.0
        /// shows "64 MB" and 32.126 shows "32.13 MB".
        /// </summary>
        private string GetHmbDisplayText()
        {
            if (!IsHmbSupported)
            {
                return _resourceFetcher.Fetch(ResourceKeys.DashText);
            }

            if (IsHmbDisabled)
            {
                return _resourceFetcher.Fetch(ResourceKeys.DisabledTextLabel);
            }

            return $"{_resourceFetcher.Fetch(ResourceKeys.HmbEnabled)} - {HmbSizeMb:0.##} MB";
        }

        private void PopulateInterface(IStorageDeviceEntity storageDeviceEntity)
        {
            // Both values must be non-zero, e.g. gen 4 and width 4 give the PCIe label then "4 x
            // 4"; otherwise the label falls back to NVMe or SATA by IsNVMe, empty if that resource
            // is missing.
            if (PCIeLinkGen != 0 && PCIeLinkWidth != 0)
            {
                Interface = $"{_resourceFetcher.Fetch(ResourceKeys.PcieInterfaceLabel)} {PCIeLinkGen} x {PCIeLinkWidth}";
            }
            else
            {
                Interface = $"{(!storageDeviceEntity.IsNVMe ? _resourceFetcher.Fetch(ResourceKeys.SataInterfaceLabel) ?? "" : _resourceFetcher.Fetch(ResourceKeys.NvmeInterfaceLabel) ?? "")}";
            }
        }

        private void PopulateHealthScan(IStorageDeviceEntity storageDeviceEntity, IPerformHealthScanUseCase performHealthScanUseCase)
        {
            var healthScanOutcome = performHealthScanUseCase.PerformHealthScan(storageDeviceEntity);
            DeviceHealth = healthScanOutcome.DeviceHealth;
            DeviceLifeRemaining = healthScanOutcome.DeviceLifeRemaining;
        }

        /// <summary>
        /// When the use case returns false the HMB properties keep their defaults (false, false,
        /// 0), which display as unsupported; when it returns true, support still comes from the
        /// DTO.
        /// </summary>
        private void PopulateHMB(IStorageDeviceEntity storageDeviceEntity, IPerformHostMemoryBufferUseCase performHostMemoryBufferUseCase)
        {
            bool isSupported = performHostMemoryBufferUseCase.PerformHostMemoryBuffer(storageDeviceEntity, out IHmbResultDto hmbDetails);

            if (isSupported)
            {
                IsHmbSupported = hmbDetails.IsHmbSupported;
                IsHmbEnabled = hmbDetails.IsEnabled;
                HmbSizeMb = hmbDetails.HmbSize.BytesToMb();
            }
        }

        /// <summary>
        /// Sums the listed partition sizes and adds an extra row when the rounded gap to total
        /// capacity exceeds 0.01 GB. For example, 500 GB with partitions of 100 and 399.5 GB leaves
        /// 0.5, so a 0.5 GB row is added; a gap of exactly 0.01 adds none.
        /// </summary>
        private void PopulatePartitions(IStorageDeviceEntity storageDeviceEntity)
        {
            double totalPartitionSizeCalculated = 0;
            Partitions = new List<IPartitionViewModel>();

            foreach (var partition in SortPartitions(storageDeviceEntity.Partitions))
            {
                Partitions.Add(_partitionVmCreator.Invoke(partition.Letter, partition.TotalSizeGb,
                                                          partition.UsedSizeGb, partition.FreeSizeGb,
                                                          partition.Label, partition.PartitionType));
                totalPartitionSizeCalculated += partition.TotalSizeGb;
            }

            var unallocatedSize = Math.Round(storageDeviceEntity.TotalCapacityGb - totalPartitionSizeCalculated, 2);
            if (unallocatedSize > 0.01)
            {
                // The unallocated row has no used or free space, an empty label and a null type.
                Partitions.Add(_partitionVmCreator.Invoke(_resourceFetcher.Fetch(ResourceKeys.UnallocatedSpaceLabel), unallocatedSize, 0, 0, String.Empty, null));
            }
        }
        /// <summary>
        /// Every character that is not an ASCII letter becomes "Z" before the string sort, so "C:"
        /// compares as "CZ" and a letter with no A-Z characters, such as "?", sorts after all
        /// lettered ones; an empty letter sorts first.
        /// </summary>
        private List<IPartitionEntity> SortPartitions(List<IPartitionEntity> partitionsToSort)
        {
            var reg = new Regex("[^a-zA-Z]");
            return partitionsToSort.OrderBy(x => reg.Replace(x.Letter, "Z")).ToList();
        }
    }
}
