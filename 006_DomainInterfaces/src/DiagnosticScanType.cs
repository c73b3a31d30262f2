/*
 * Kinds of diagnostic scan; only Short and Extended carry localization keys.
 */
namespace Domain.Interfaces
{
    public enum DiagnosticScanType
    {
        [Localization("ShortScan")] Short,
        [Localization("ExtendedScan")] Extended,
        VendorSpecific,
        Unknown
    }
}
