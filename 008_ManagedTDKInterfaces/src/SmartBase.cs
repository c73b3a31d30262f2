/*
 * Abstract view of a drive's health counters, with one property per field of the device's health
 * log, named in the trailing comments. Subclasses implement every getter. Warning flags arrive as
 * a CriticalWarningData byte decoded bit by bit, and 128-bit counters as a BigValue split into two
 * 64-bit halves. The base class does no reading, caching or unit conversion of its own.
 */
using System;

namespace ManagedTDK.Interfaces
{
    public abstract class SmartBase : FeatureBase
    {
        /// <summary>
        /// Wraps the raw warning byte. Each property tests one bit, bits 0 to 5 in declaration
        /// order, and bits 6 and 7 have no property. Example: Raw 5 (0b101) sets
        /// AvailableSpaceBelowThreshold and ReliabilityDegraded, and all the others are false.
        /// </summary>
        public struct CriticalWarningData
        {
            public byte Raw;
            public bool AvailableSpaceBelowThreshold => (Raw & 0b1) != 0;
            public bool TemperaturePassedThreshold => (Raw & 0b10) != 0;
            public bool ReliabilityDegraded => (Raw & 0b100) != 0;
            public bool MediaReadOnly => (Raw & 0b1000) != 0;
            public bool MemoryBackupFailed => (Raw & 0b10000) != 0;
            public bool RegionReadOnlyOrUnreliable => (Raw & 0b100000) != 0;

            public CriticalWarningData(byte raw)
            {
                Raw = raw;
            }
        }

        /// <summary>
        /// CriticalWarnings and EnduranceCriticalWarnings share the same bit decoding.
        /// </summary>
        public abstract CriticalWarningData CriticalWarnings { get; } // CRITICAL_WARNING
        public abstract UInt16 CompositTemperature { get; } // TEMPERATURE
        public abstract byte AvailableSpare { get; } // AVAILABLE_SPARE
        public abstract byte AvailableSpareThreshold { get; } // AVAILABLE_SPARE_THRESHOLD
        public abstract byte LifePercentageUsed { get; } // PERCENTAGE_USED
        /// <summary>
        /// One 128-bit counter held as two unsigned 64-bit halves, so the full value is High × 2^64
        /// + Low. The constructor takes low first and then high, the reverse of field order: new
        /// BigValue(5, 1) means 2^64 + 5.
        /// </summary>
        public struct BigValue
        {
            public UInt64 High;
            public UInt64 Low;

            public BigValue(UInt64 low, UInt64 high)
            {
                High = high;
                Low = low;
            }
        }
        public abstract CriticalWarningData EnduranceCriticalWarnings { get; } // EC_CRITICAL_WARNING
        public abstract BigValue DataUnitsRead { get; } // DATA_UNITS_READ
        public abstract BigValue DataUnitsWritten { get; } // DATA_UNITS_WRITTEN
        public abstract BigValue HostReadCommands { get; } // HOST_READ_COMMANDS
        public abstract BigValue HostWriteCommands { get; } // HOST_WRITE_COMMANDS
        public abstract BigValue ControllerBusyTime { get; } // CONTROLLER_BUSY_TIME
        public abstract BigValue PowerCycles { get; } // POWER_CYCLES
        public abstract BigValue PowerOnHours { get; } // POWER_ON_HOURS
        public abstract BigValue UnsafeShutdowns { get; } // UNSAFE_SHUTDOWNS
        public abstract BigValue IntegrityErrors { get; } // MEDIA_AND_DATA_INTEGRITY_ERRORS
        public abstract BigValue ErrorLogEntries { get; } // NUMBER_OF_ERROR_INFORMATION_LOG_ENTRIES
        /// <summary>
        /// The time and transition counters fit in 32 bits, so they are plain UInt32 rather than
        /// BigValue.
        /// </summary>
        public abstract UInt32 WarningCompositeTemperatureTime { get; } // WARNING_COMPOSITE_TEMPERATURE_TIME
        public abstract UInt32 CriticalCompositeTemperatureTime { get; } // CRITICAL_COMPOSITE_TEMPERATURE_TIME
        /// <summary>
        /// The eight sensor readings are UInt16 values like CompositTemperature; this class applies
        /// no unit conversion.
        /// </summary>
        public abstract UInt16 TemperatureSensor1 { get; } // TEMPERATURE_SENSOR_1
        public abstract UInt16 TemperatureSensor2 { get; } // TEMPERATURE_SENSOR_2
        public abstract UInt16 TemperatureSensor3 { get; } // TEMPERATURE_SENSOR_3
        public abstract UInt16 TemperatureSensor4 { get; } // TEMPERATURE_SENSOR_4
        public abstract UInt16 TemperatureSensor5 { get; } // TEMPERATURE_SENSOR_5
        public abstract UInt16 TemperatureSensor6 { get; } // TEMPERATURE_SENSOR_6
        public abstract UInt16 TemperatureSensor7 { get; } // TEMPERATURE_SENSOR_7
        public abstract UInt16 TemperatureSensor8 { get; } // TEMPERATURE_SENSOR_8
        public abstract UInt32 ThermalManagementTemp1Transitions { get; } // THERMAL_MANAGEMENT_TEMP_1_TRANSITION_COUNT
        public abstract UInt32 ThermalManagementTemp2Transitions { get; } // THERMAL_MANAGEMENT_TEMP_2_TRANSITION_COUNT
        public abstract UInt32 ThermalManagementTemp1Time { get; } // TOTAL_TIME_FOR_THERMAL_MANAGEMENT_TEMP_1
        public abstract UInt32 ThermalManagementTemp2Time { get; } // TOTAL_TIME_FOR_THERMAL_MANAGEMENT_TEMP_2
    }
}
