/*
 * Copies one toolkit self-test log entry into the domain's read-only result. The constructor sets
 * every value once. Values and their Valid flags are copied side by side without being checked.
 */
using System;
using Domain.Interfaces;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// One entry of a drive's self-test log.
    /// </summary>
    public class DeviceSelfTestResultDto : IDiagnosticScanResultDto
    {
        public DeviceSelfTestResultDto(DeviceSelfTestBase.ResultData result)
        {
            FailingLba = result.FailingLba;
            FailingLbaValid = result.FailingLbaValid;
            NamespaceIdentifier = result.NamespaceIdentifier;
            NamespaceIdentifierValid = result.NamespaceIdentifierValid;
            PowerOnHours = result.PowerOnHours;
            // The toolkit's result and test types carry the same names as the domain's.
            ResultType = Enum.Parse<DiagnosticScanResultType>(result.Result.ToString());
            SegmentNumber = result.SegmentNumber;
            StatusCode = result.StatusCode;
            StatusCodeType = result.StatusCodeType;
            StatusCodeTypeValid = result.StatusCodeTypeValid;
            StatusCodeValid = result.StatusCodeValid;
            // Same name-based conversion as ResultType, failing the same way on an unknown name.
            TestType = Enum.Parse<DiagnosticScanType>(result.TestType.ToString());
        }

        public long FailingLba { get; }
        public bool FailingLbaValid { get; }
        public int NamespaceIdentifier { get; }
        public bool NamespaceIdentifierValid { get; }
        public long PowerOnHours { get; }
        public DiagnosticScanResultType ResultType { get; }
        public byte SegmentNumber { get; }
        public byte StatusCode { get; }
        public byte StatusCodeType { get; }
        public bool StatusCodeTypeValid { get; }
        public bool StatusCodeValid { get; }
        public DiagnosticScanType TestType { get; }
    }
}
