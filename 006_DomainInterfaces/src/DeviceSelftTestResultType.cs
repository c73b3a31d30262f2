namespace Domain.Interfaces {
    /// <summary>
    /// Members, their order and their localization keys match DiagnosticScanResultType one for one.
    /// Values are implicit: NoErrors is 0, EntryNotUsed is 10 and Unknown is 11. Inserting or
    /// moving a member shifts every later value and breaks the one-to-one match with the other
    /// enum. Any change has to be made to both enums in the same place.
    /// </summary>
    public enum DeviceSelftTestResultType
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
