/*
 * One diagnostic scan result entry; FailingLba, NamespaceIdentifier, StatusCode and StatusCodeType
 * each pair with a Valid flag telling whether that value holds, alongside the test type, result
 * type, segment and power-on hours.
 */
namespace Domain.Interfaces
{
    public interface IDiagnosticScanResultDto
    {
        long FailingLba { get; }
        bool FailingLbaValid { get; }
        int NamespaceIdentifier { get; }
        bool NamespaceIdentifierValid { get; }
        long PowerOnHours { get; }
        DiagnosticScanResultType ResultType { get; }
        byte SegmentNumber { get; }
        byte StatusCode { get; }
        byte StatusCodeType { get; }
        bool StatusCodeTypeValid { get; }
        bool StatusCodeValid { get; }
        DiagnosticScanType TestType { get; }
    }
}
