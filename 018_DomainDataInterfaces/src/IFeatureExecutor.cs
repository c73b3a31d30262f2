/*
 * Single entry point from the domain to per-drive toolkit work. Some calls run a feature at once
 * and return its data, while the Get calls hand back a provider or IRunningFeature bound to one
 * drive, which the caller then drives itself. Drives are chosen by device number, except for two
 * cases. The clear-write-cache, diagnostic-scan and secure-erase features take the scanned
 * IStorageDeviceDto, and the trim scheduler takes a partition letter.
 */
using System.Collections.Generic;
using Domain.Interfaces;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// Runs drive features and hands out the per-drive providers. Device numbers are those of
    /// IDeviceMapper.
    /// </summary>
    public interface IFeatureExecutor
    {
        List<ISmartEntity> ExecuteSmart(uint deviceNumber);
        List<IIdentifyItemEntity> ExectuteIdentify(IdentifyType identifyType, uint deviceNumber);
        void ExecuteHealthScan(uint deviceNumber, bool useBackgroundWorker, IHealthScanResultDto result);
        void ExecuteHostMemoryBuffer(uint deviceNumber, bool useBackgroundWorker, IHmbResultDto result);
        void ExecuteSytemInformation(ISystemInformationEntity systemInformation);
        bool IsDstSupported(uint deviceNumber);
        /// <summary>
        /// Adds the drive's self-test log entries, newest first, to results.
        /// </summary>
        bool GetDeviceSelfTestLastResults(uint deviceNumber, List<IDiagnosticScanResultDto> results);
        ITrimDto GetTrimDto(uint deviceNumber);
        bool SetTrimScheduler(string partitionLetter, ScheduleFrequency frequency);
        IRunningFeature GetClearWriteCacheFeature(IStorageDeviceDto storageDevice);
        IRunningFeature GetDiagnosticScanFeature(IStorageDeviceDto storageDevice, DiagnosticScanType scanType);
        IRunningFeature GetSecureEraseFeature(IStorageDeviceDto storageDevice);
        IRunningFeature GetTrimFeature(uint deviceNumber);
        IDiskPerformanceCounter GetDiskPerformanceCounter(string counterName, uint diskNumber);
        IDiskTemperatureProvider GetSmartDiskTemperatureProvider(uint deviceNumber);
        IFirmwareUpdateProvider GetFirmwareUpdateProvider(uint deviceNumber);
        IFastLaneDataProvider GetFastLaneDataProvider(uint deviceNumber);
        ICustomizeFastLaneDataProvider GetCustomizeFastLaneDataProvider(uint deviceNumber);
        IUserOverprovisioningProvider GetUopDataProvider(uint deviceNumber);
        /// <summary>
        /// The RAID, RAID boot and driver providers take no drive argument and are not bound to one
        /// drive.
        /// </summary>
        IRaidProvider GetRaidProvider();
        IRaidBootProvider GetRaidBootProvider();
        IDriverApiProvider GetDriverApiProvider();
    }
}
