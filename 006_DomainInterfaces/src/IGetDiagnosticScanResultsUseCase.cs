/*
 * Checks scan support for a device, fetches its last scan results through an out list, and returns
 * the last result alongside a nullable BigInteger, given the device's SMART list passed by in.
 */
using System.Collections.Generic;
using System.Numerics;

namespace Domain.Interfaces
{
    public interface IGetDiagnosticScanResultsUseCase
    {
        bool IsDiagnosticScanSupported(IStorageDeviceEntity storageDeviceEntity);
        bool GetDiagnosticScanLastResults(uint deviceNumber, out List<IDiagnosticScanResultDto> resultData);
        (IDiagnosticScanResultDto, BigInteger?) GetDstLastResultInfo(uint deviceNumber, in List<ISmartEntity> smartList);
    }
}
