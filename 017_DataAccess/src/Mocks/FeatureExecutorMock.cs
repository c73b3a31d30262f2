/*
 * Implements IFeatureExecutor without touching hardware. List queries return new empty lists, and
 * the support checks and setters return false. The run methods return at once without filling the
 * result object passed in. Every feature, provider and counter getter returns null, so callers in
 * this mode must handle null from each of them.
 */
using System;
using System.Collections.Generic;
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Data.Access.Mocks
{
    /// <summary>
    /// A feature executor for mock mode (AppConfigKeys.UseMocks), beside DeviceMapperMock, which
    /// lists no drives: it runs nothing, reads nothing and hands out no providers.
    /// </summary>
    public class FeatureExecutorMock : IFeatureExecutor
    {
        public List<ISmartEntity> ExecuteSmart(uint deviceNumber) => new List<ISmartEntity>();

        public List<IIdentifyItemEntity> ExectuteIdentify(IdentifyType identifyType, uint deviceNumber) => new List<IIdentifyItemEntity>();

        /// <summary>
        /// Returns at once; result keeps whatever state the caller gave it.
        /// </summary>
        public void ExecuteHealthScan(uint deviceNumber, bool useBackgroundWorker, IHealthScanResultDto result)
        {
        }

        /// <summary>
        /// Same as the health scan: nothing runs and result is not written.
        /// </summary>
        public void ExecuteHostMemoryBuffer(uint deviceNumber, bool useBackgroundWorker, IHmbResultDto result)
        {
        }

        public void ExecuteSytemInformation(ISystemInformationEntity systemInformation)
        {
        }

        public bool IsDstSupported(uint deviceNumber) => false;

        /// <summary>
        /// Returns false and leaves the results list as it was.
        /// </summary>
        public bool GetDeviceSelfTestLastResults(uint deviceNumber, List<IDiagnosticScanResultDto> results) => false;

        /// <summary>
        /// Trim is reported as Disabled, with the other two values null.
        /// </summary>
        public ITrimDto GetTrimDto(uint deviceNumber) => new TrimDto(ScheduleFrequency.Disabled, null, null);

        public bool SetTrimScheduler(string partitionLetter, ScheduleFrequency frequency) => false;

        /// <summary>
        /// Null stands for no feature, so code that starts the returned feature must check for null
        /// first.
        /// </summary>
        public IRunningFeature GetClearWriteCacheFeature(IStorageDeviceDto storageDevice) => null;

        public IRunningFeature GetDiagnosticScanFeature(IStorageDeviceDto storageDevice, DiagnosticScanType scanType) => null;

        public IRunningFeature GetSecureEraseFeature(IStorageDeviceDto storageDevice) => null;

        public IRunningFeature GetTrimFeature(uint deviceNumber) => null;

        public IDiskPerformanceCounter GetDiskPerformanceCounter(string counterName, uint diskNumber) => null;

        public IDiskTemperatureProvider GetSmartDiskTemperatureProvider(uint deviceNumber) => null;

        public IFirmwareUpdateProvider GetFirmwareUpdateProvider(uint deviceNumber) => null;

        public IFastLaneDataProvider GetFastLaneDataProvider(uint deviceNumber) => null;

        public ICustomizeFastLaneDataProvider GetCustomizeFastLaneDataProvider(uint deviceNumber) => null;

        public IUserOverprovisioningProvider GetUopDataProvider(uint deviceNumber) => null;

        public IRaidProvider GetRaidProvider() => null;

        public IRaidBootProvider GetRaidBootProvider() => null;

        public IDriverApiProvider GetDriverApiProvider() => null;
    }
}
