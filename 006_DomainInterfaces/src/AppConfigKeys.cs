namespace Domain.Interfaces
{
    /// <summary>
    /// Values are implicit from 0 in declaration order, so a key added in the middle renumbers
    /// every key after it.
    /// </summary>
    public enum AppConfigKeys
    {
        ToolkitUpdateUrlProd,
        ToolkitUpdateUrlDev,
        ToolkitAppIntalerName,
        LanberoLogo,
        ExportFilter,
        ZipFilter,
        UseMocks,
        DataSeparator,
        SupportPackagesPath
    }
}
