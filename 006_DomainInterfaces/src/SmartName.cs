namespace Domain.Interfaces
{
    /// <summary>
    /// SMART attribute names
    /// </summary>
    public enum SmartName
    {
        /// <summary>
        /// Available space below threshold
        /// </summary>
        [Localization("AvailableSpaceBelowThreshold")]
        AvailableSpaceBelowThreshold = 0,

        /// <summary>
        /// Temperature passed threshold
        /// </summary>
        [Localization("TemperaturePassedThreshold")]
        TemperaturePassedThreshold,

        /// <summary>
        /// Reliability is degraded
        /// </summary>
        [Localization("ReliabilityDegraded")]
        ReliabilityDegraded,

        /// <summary>
        /// Media reads only
        /// </summary>
        [Localization("MediaReadOnly")]
        MediaReadOnly,

        /// <summary>
        /// Backup of internal volatile memory failed
        /// </summary>
        [Localization("MemoryBackupFailed")]
        MemoryBackupFailed,

        /// <summary>
        /// Region of the device is read only or simply unreliable
        /// </summary>
        [Localization("RegionReadOnlyOrUnreliable")]
        RegionReadOnlyOrUnreliable,

        /// <summary>
        /// Composite temperature only applicable for NVMe drives
        /// </summary>
        [Localization("CompositTemperature")]
        CompositTemperature,

        /// <summary>
        /// Available spare as a percentage. Only applicable for NVMe drives.
        /// </summary>
        [Localization("AvailableSpare")]
        AvailableSpare,

        /// <summary>
        /// Available spare threshold as a percentage. Only applicable for NVMe drives.
        /// </summary>
        [Localization("AvailableSpareThreshold")]
        AvailableSpareThreshold,

        /// <summary>
        /// Life percentage used. Only applicable for NVMe drives.
        /// </summary>
        [Localization("LifePercentageUsed")]
        LifePercentageUsed,

        /// <summary>
        /// Data units read in thousand (i.e. 1024 x 512 bytes = 512k bytes each unit). NVMe only.
        /// </summary>
        [Localization("DataUnitsRead")]
        DataUnitsRead,

        /// <summary>
        /// Data units written. NVMe only.
        /// </summary>
        [Localization("DataUnitsWritten")]
        DataUnitsWritten,

        /// <summary>
        /// Retrieval of boot config passed. OR Host read commands. NVMe only.
        /// </summary>
        [Localization("HostReadCommands")]
        HostReadCommands,

        /// <summary>
        /// OR Host write commands. NVMe only.
        /// </summary>
        [Localization("HostWriteCommands")]
        HostWriteCommands,

        /// <summary>
        /// Controller busy time in minutes. NVMe only.
        /// </summary>
        [Localization("ControllerBusyTime")]
        ControllerBusyTime,

        /// <summary>
        /// Number of power cycles. NVMe only.
        /// </summary>
        [Localization("PowerCycles")]
        PowerCycles,

        /// <summary>
        /// Number of hours the device has been powered on. NVMe only.
        /// </summary>
        [Localization("PowerOnHours")]
        PowerOnHours,

        /// <summary>
        /// Number of times the device has not been shutdown properly. NVMe only.
        /// </summary>
        [Localization("UnsafeShutdowns")]
        UnsafeShutdowns,

        /// <summary>
        /// Number of data integrity errors detected. i.e. the device returned corrupt data. NVMe only.
        /// </summary>
        [Localization("IntegrityErrors")]
        IntegrityErrors,

        /// <summary>
        /// Number of entries in the error log. NVMe only.
        /// </summary>
        [Localization("ErrorLogEntries")]
        ErrorLogEntries,

        /// <summary>
        /// Warning composite temperature time. NVMe only.
        /// </summary>
        [Localization("WarningCompositeTemperatureTime")]
        WarningCompositeTemperatureTime,

        /// <summary>
        /// Critical composite temperature time. NVMe only.
        /// </summary>
        [Localization("CriticalCompositeTemperatureTime")]
        CriticalCompositeTemperatureTime,

        /// <summary>
        /// Temperature sensor 1. NVMe Only.
        /// </summary>
        [Localization("TemperatureSensor1")]
        TemperatureSensor1,

        /// <summary>
        /// Temperature sensor 2. NVMe Only.
        /// </summary>
        [Localization("TemperatureSensor2")]
        TemperatureSensor2,

        /// <summary>
        /// Temperature sensor 3. NVMe Only.
        /// </summary>
        [Localization("TemperatureSensor3")]
        TemperatureSensor3,

        /// <summary>
        /// Temperature sensor 4. NVMe Only.
        /// </summary>
        [Localization("TemperatureSensor4")]
        TemperatureSensor4,

        /// <summary>
        /// Temperature sensor 5. NVMe Only.
        /// </summary>
        [Localization("TemperatureSensor5")]
        TemperatureSensor5,

        /// <summary>
        /// Temperature sensor 6. NVMe Only.
        /// </summary>
        [Localization("TemperatureSensor6")]
        TemperatureSensor6,

        /// <summary>
        /// Temperature sensor 7. NVMe Only.
        /// </summary>
        [Localization("TemperatureSensor7")]
        TemperatureSensor7,

        /// <summary>
        /// Temperature sensor 8. NVMe Only.
        /// </summary>
        [Localization("TemperatureSensor8")]
        TemperatureSensor8
    };
}
