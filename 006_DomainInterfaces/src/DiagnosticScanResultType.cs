namespace Domain.Interfaces
{
    /// <summary>
    /// Kept identical to DeviceSelftTestResultType in member order, values and localization keys.
    /// The values run from NoErrors = 0 to Unknown = 11, with nothing skipped. A member added here
    /// without the same member in the same position there makes equal numbers mean different
    /// results. Change both enums together, and add new members only at matching positions.
    /// </summary>
    public enum DiagnosticScanResultType
    {
        /// <summary>
        /// Test completed without any errors
        /// </summary>
        [Localization("DSNoErrors")] NoErrors,

        /// <summary>
        /// Command was aborted
        /// </summary>
        [Localization("DSAbortedCommand")] AbortedCommand,

        /// <summary>
        /// A controller level reset message was sent while the command was being processed
        /// </summary>
        [Localization("DSAbortedControllerReset")] AbortedControllerReset,

        /// <summary>
        /// A namespace was removed while the command was being processed
        /// </summary>
        [Localization("DSAbortedRemovalNs")] AbortedRemovalNs,

        /// <summary>
        /// A Format NVMe command was processed while the command was being processed
        /// </summary>
        [Localization("DSAbortedFormatNvme")] AbortedFormatNvme,

        /// <summary>
        /// There was a fatal error during the test and the test was unable to make forward progress
        /// </summary>
        [Localization("DSTestError")] TestError,

        /// <summary>
        /// Extended usage only. One of the segments failed before the end of the test and the reason is unknown
        /// </summary>
        [Localization("DSFailedUnknownSegment")] FailedUnknownSegment,

        /// <summary>
        /// Extended usage only.
        /// </summary>
        [Localization("DSFailedSegment")] FailedSegment,

        /// <summary>
        /// The device responds that it is running this command but the host has timed out the command
        /// </summary>

        [Localization("DSAbortedUnknown")] AbortedUnknown,

        /// <summary>
        /// Sanitize operation interrupted self-test
        /// </summary>
        [Localization("DSAbortedSanitize")] AbortedSanitize,

        /// <summary>
        /// Test Entry is not used - The Failing LBA and Failing Namespace Identifier are not valid
        /// </summary>
        [Localization("DSEntryNotUsed")] EntryNotUsed,

        /// <summary>
        /// Device responded with unknown value for result type
        /// </summary>
        [Localization("DSUnknown")] Unknown
    }
}
