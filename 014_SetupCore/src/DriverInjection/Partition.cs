/*
 * Wraps one CIM partition instance for driver injection. The constructor gets a drive letter
 * through the CIM helper, together with a flag saying whether to remove it later, and maps the
 * partition's GPT type GUID to a PartitionType. Dispose removes a flagged drive letter and, for
 * partitions of type Other, also sets the no-default-drive-letter flag. DriverInjector disposes
 * each instance once it is done with that partition.
 */
using SetupCore.Cim;
using SetupCore.Interfaces.Cim;
using SetupCore.Interfaces.DriverInjection;
using SetupCore.Interfaces.Extensions;
using Microsoft.Management.Infrastructure;
using SetupCore.Interfaces.Logging;
using System;


namespace SetupCore.DriverInjection;

public sealed class Partition : IDisposable
{
    private readonly ICimHelper _cimHelper;
    private readonly CimInstance _instance;
    private readonly ILogger _logger;

    /// <summary>
    /// Set by GetPartitionLetter's out parameter; when it stays false, Dispose leaves the letter in
    /// place.
    /// </summary>
    private bool driveLetterToRemove = false;

    public Partition(CimInstance instance, ICimHelper cimHelper, ILogger logger)
    {
        _instance = instance;
        _cimHelper = cimHelper;
        _logger = logger;
        _instance.ThrowOnNull();
        _cimHelper.ThrowOnNull();
        _logger.ThrowOnNull();

        DriveLetter = _cimHelper.GetPartitionLetter(_instance, out driveLetterToRemove);
        // A missing GptType yields an empty string, which ToLower accepts and the converter maps
        // to Other.
        var guid = _instance.CimInstanceProperties.GetPropertyValueAs<string>("GptType").ToLower();
        PartitionType = PartitionTypeConverter.FromTypeGuid(guid);
        _logger.Info($"Partition drive letter: {DriveLetter} (to remove:{driveLetterToRemove})");
    }

    public char DriveLetter { get; }

    public string DiskId => _instance.CimInstanceProperties.GetPropertyValueAs<string>("DiskId");

    public PartitionType PartitionType { get; }

    public void Dispose()
    {
        // A zero char means no drive letter, so there is nothing to remove.
        if (this.driveLetterToRemove && this.DriveLetter != 0)
        {
            if (_cimHelper.RemoveDriveLetter(_instance, DriveLetter))
            {
                _logger.Info($"Driver letter: {DriveLetter} removed");
            }
            else
            {
                _logger.Warn($"Removing driver letter: {DriveLetter} failed");
            }

            if (PartitionType == PartitionType.Other)
            {
                _cimHelper.SetPartitionsNoDefaultDriveLetter(_instance, true);
            }
        }
    }
}
