/*
 * Error codes for the setup library, grouped by the component name before the underscore. Unknown
 * is zero and the other members count upward in declaration order, so inserting a member shifts
 * the integer value of every later one. Some members carry a ResourceKeyAttribute with a key for a
 * user message. Others carry a WarningAttribute, with or without a key.
 */
namespace SetupCore.Interfaces
{
    public enum InternalErrorCode : int
    {
        Unknown = 0,

        /// <summary>
        /// Values are implicit: CommandLineParser_InsufficientNumberOfParameters is 1,
        /// CommandLineParser_InvalidPath is 2, and so on down the list.
        /// </summary>
        CommandLineParser_InsufficientNumberOfParameters,
        CommandLineParser_InvalidPath,
        CommandLineParser_NoFileNameInPath,
        CommandLineParser_ValidationFailed,
        CommandLineParser_MissingArgument,

        DriverRepository_DriverExtractFailed,

        AppRepository_AppExtractFailed,
        AppRepository_GetAppVersionFailed,

        AppInstaller_RedistributablesAlreadyInstalled,
        /// <summary>
        /// A WarningAttribute given a non-empty key makes HasUserMessage true for this member.
        /// </summary>
        [Warning("RedistributablesInstallationFailedDataTemplate")]
        AppInstaller_RedistributablesUnknownError,

        DriverInstaller_DriverInstallFailed,

        InfParser_ReadingFileFailed,
        InfParser_TextToParseNullOrEmpty,
        InfParser_SectionNotFound,
        InfParser_SectionNameNullOrEmpty,
        InfParser_DriverVersionLineNullOrEmpty,
        InfParser_DriverVersionParseFailed,
        InfParser_DriverVersionDateParseFailed,
        InfParser_ManufacturerSectionLineNullOrEmpty,
        InfParser_CatalogFileEntryNotFound,
        InfParser_ClassGuidEntryNotFound,
        InfParser_ArgumentIsNull,
        InfParser_DeviceClassEntryNotFound,
        InfParser_TargetOsVersionNotRecognized,

        InfDocument_InvalidAccess,
        InfDocument_InfNotExist,

        EmbeddedResourceExtractor_UnableToGetEntryAssembly,
        EmbeddedResourceExtractor_ExtractingEmbeddedResourceFailed,

        CimHelper_CreatingCimSessionFailed,
        CimHelper_EnumerationFailed,
        /// <summary>
        /// Members without ResourceKeyAttribute have no key attached through this enum.
        /// </summary>
        [ResourceKey("ERROR_INVOKING_RESTART_FAILED")]
        CimHelper_RestartFailed,

        SecureDirectory_CreatingTempDirFailed,
        SecureDirectory_CreatingSecureDirFailed,
        SecureDirectory_DeletingSecureDirFailed,

        SecureFile_CreatingSecureFileFailed,
        SecureFile_DeletingSecureFileFailed,

        DriverInjector_CreatingDismSessionFailed,
        DriverInjector_DriverInjectionFailed,

        [ResourceKey("ERROR_PLATFORM_NOT_SUPPORTED")]
        Setup_PlatformNotSupported,
        Setup_InstallationFailed,

        [Warning("ApplicationInstallationFailedDataTemplate")]
        Ui_InstallationFailed,

        [Warning("ApplicationUninstallationFailedDataTemplate")]
        Ui_UninstallationFailed,

        [ResourceKey("ERROR_OS_NOT_SUPPORTED")]
        Setup_OsNotSupported,
        Setup_DriverNotExtracted,
        Setup_InfDocumentNotLoaded,
        Setup_PlatformSupportNotEvaluated,
        Setup_Eula_Not_Accepted,

        UefiManager_WindowsBootManagerNotFound,
        UefiManager_SetPrivilegeFailed,

        [ResourceKey("ERROR_BIOS_NOT_SUPPORTED")]
        RaidSwitch_BiosNotSupported,

        RaidSwitch_SettingWindowsBootManagerFirstFailed,

        DependencyCreation_SetupProcedureNotFound,

        SystemApi_UnexpectedErrorCodeReturned,
        SystemApi_UnexpectedEnumValue,

        SetupProcedure_UnexpectedSetupMode,
        SetupProcedure_BaseDriverNotSelected,

        [Warning("DriverInjectionFailedDataTemplate")]
        SetupProcedure_DriverInjectionFailed,

        /// <summary>
        /// The parameterless Warning constructor leaves ResourceKey null, so HasUserMessage is
        /// false for this member even though it counts as a warning.
        /// </summary>
        [Warning()]
        SetupProcedure_MupComponentRegistrySettingFailed,

        ClientAppInstaller_ClientAppInstallationUnknownError,
        ClientAppInstaller_ExtractFailed,
    }
}
