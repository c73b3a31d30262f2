/*
 * Wraps a lazily created CIM session to the local machine for querying WMI classes, working with
 * storage partitions and restarting the system. The first read of the CimSession property opens a
 * DCOM session with a 15-second timeout, and later calls reuse it until Dispose closes it.
 * Enumeration of root\CIMV2 classes retries failed queries before throwing SetupException, while
 * the partition methods invoke methods on MSFT_Partition instances and treat a return value of
 * zero as success. GetPartitionLetter sets driveLetterToRemove when it had to assign a letter,
 * which the caller can then pass to RemoveDriveLetter.
 */
using Microsoft.Management.Infrastructure;
using Microsoft.Management.Infrastructure.Options;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Cim;
using SetupCore.Interfaces.Logging;

namespace SetupCore.Cim;

public class CimHelper : ICimHelper, IDisposable
{
    public const string Cimv2Namespace = @"root\CIMV2";

    public const string StorageNamespace = @"root\Microsoft\Windows\Storage";

    private const string ComputerName = "localhost";

    private const string GptRecoveryType = "{de94bba4-06d1-4d40-a16a-bfd50179d6ac}";

    private const string DriveLetterPropertyName = "DriveLetter";

    private static readonly string OsClassName = "Win32_OperatingSystem";

    private static readonly string RebootMethodName = "Win32ShutdownTracker";

    private readonly ILogger _logger;

    private CimSession? _cimSession;

    /// <summary>
    /// Lazy accessor that creates the session on first read and caches it in _cimSession; every
    /// instance method goes through it, so the first call may throw the SetupException from
    /// CreateLocalSession.
    /// </summary>
    private CimSession CimSession => _cimSession ??= CreateLocalSession();

    /// <summary>
    /// WQL query over MSFT_Partition in the storage namespace, selecting partitions whose GptType
    /// equals the GptRecoveryType constant.
    /// </summary>
    private readonly string RecoveryPartitionsQuery = $"SELECT * FROM MSFT_Partition WHERE GptType ='{GptRecoveryType}'";
    private bool disposedValue;

    public CimHelper(ILogger logger)
    {
        _logger = logger;
    }

    public IEnumerable<CimInstance> EnumeratePnPEntity()
    {
        return EnumerateCimInstances("Win32_PnPEntity");
    }

    public Task<IEnumerable<CimInstance>> EnumeratePnPEntityAsync()
    {
        return Task.Run(() => EnumeratePnPEntity());
    }

    public IEnumerable<CimInstance> EnumerablePnPSignedDrivers()
    {
        return EnumerateCimInstances("Win32_PnPSignedDriver");
    }

    public IEnumerable<CimInstance> EnumerateDiskDrives()
    {
        return EnumerateCimInstances("Win32_DiskDrive");
    }

    public Task<IEnumerable<CimInstance>> EnumerablePnPSignedDriversAsync()
    {
        return Task.Run(() => EnumerablePnPSignedDrivers());
    }

    /// <summary>
    /// Public and uncached: each call opens a new session, and Dispose closes only the one created
    /// through the CimSession property. Any failure is rethrown as SetupException with the original
    /// as inner exception.
    /// </summary>
    public CimSession CreateLocalSession()
    {
        DComSessionOptions dComSessionOptions = new DComSessionOptions
        {
            Timeout = TimeSpan.FromSeconds(15.0)
        };
        try
        {
            return CimSession.Create(ComputerName, dComSessionOptions);
        }
        catch (Exception innerException)
        {
            throw new SetupException(InternalErrorCode.CimHelper_CreatingCimSessionFailed, "Creating CIM session for localhost failed.", innerException);
        }
    }

    public Task<IEnumerable<CimInstance>> EnumerateRecoveryPartitionsAsync()
    {
        // ToList runs the query inside the task, so errors surface when the task is awaited rather
        // than during later enumeration.
        return Task.Run<IEnumerable<CimInstance>>(() => CimSession.QueryInstances(StorageNamespace, "WQL", RecoveryPartitionsQuery).ToList());
    }

    public char GetPartitionLetter(CimInstance partition, out bool driveLetterToRemove)
    {
        driveLetterToRemove = false;
        // A partition with no letter reads as '\0'; a letter is then assigned and the instance
        // fetched again, because the passed CimInstance still holds the old property values.
        char driveLetter = partition.CimInstanceProperties.GetPropertyValueAs<char>(DriveLetterPropertyName);
        if (driveLetter == '\0')
        {
            if (AssignDriveLetter(partition))
            {
                // Reports that this call added the letter so the caller can undo it; if assignment
                // fails, the re-read letter may still be '\0'.
                driveLetterToRemove = true;
            }
            driveLetter = CimSession.GetInstance(StorageNamespace, partition).CimInstanceProperties.GetPropertyValueAs<char>(DriveLetterPropertyName);
        }
        return driveLetter;
    }

    public bool AssignDriveLetter(CimInstance partition)
    {
        CimMethodParametersCollection cimMethodParametersCollection = new CimMethodParametersCollection();
        cimMethodParametersCollection.Add(CimMethodParameter.Create("AssignDriveLetter", true, CimType.Boolean, CimFlags.In));
        // AddAccessPath with AssignDriveLetter true asks for the next free letter; a return value
        // of 0 counts as success.
        if (Convert.ToInt32(CimSession.InvokeMethod(partition, "AddAccessPath", cimMethodParametersCollection).ReturnValue.Value) == 0)
        {
            return true;
        }
        return false;
    }

    public bool RemoveDriveLetter(CimInstance partition, char driveLetter)
    {
        CimMethodParametersCollection cimMethodParametersCollection = new CimMethodParametersCollection();
        // The access path is the letter plus a colon, e.g. 'E' becomes "E:".
        cimMethodParametersCollection.Add(CimMethodParameter.Create("AccessPath", $"{driveLetter}:", CimType.String, CimFlags.In));
        if (Convert.ToInt32(CimSession.InvokeMethod(partition, "RemoveAccessPath", cimMethodParametersCollection).ReturnValue.Value) == 0)
        {
            return true;
        }
        return false;
    }

    public bool SetPartitionsNoDefaultDriveLetter(CimInstance partition, bool newValue)
    {
        // Current flags are read so that both SetAttributes calls keep IsReadOnly and IsActive
        // unchanged while setting NoDefaultDriveLetter.
        bool isHidden = partition.CimInstanceProperties.GetPropertyValueAs<bool>("IsHidden");
        bool isReadOnly = partition.CimInstanceProperties.GetPropertyValueAs<bool>("IsReadOnly");
        bool isActive = partition.CimInstanceProperties.GetPropertyValueAs<bool>("IsActive");
        CimMethodParametersCollection cimMethodParametersCollection = new CimMethodParametersCollection();
        cimMethodParametersCollection.Add(CimMethodParameter.Create("IsReadOnly", isReadOnly, CimType.Boolean, CimFlags.In));
        cimMethodParametersCollection.Add(CimMethodParameter.Create("NoDefaultDriveLetter", newValue, CimType.Boolean, CimFlags.In));
        cimMethodParametersCollection.Add(CimMethodParameter.Create("IsActive", isActive, CimType.Boolean, CimFlags.In));
        // The first call sends IsHidden inverted and the second sends the original value, e.g.
        // false is sent as true, then false; if the first succeeds and the second fails, the
        // method returns false with IsHidden left inverted.
        cimMethodParametersCollection.Add(CimMethodParameter.Create("IsHidden", !isHidden, CimType.Boolean, CimFlags.In));
        CimMethodResult cimMethodResult = CimSession.InvokeMethod(partition, "SetAttributes", cimMethodParametersCollection);
        // A missing result or return value counts as failure, as does any nonzero return code.
        if (cimMethodResult == null || cimMethodResult.ReturnValue == null || cimMethodResult.ReturnValue.Value == null)
        {
            return false;
        }
        if (Convert.ToInt32(cimMethodResult.ReturnValue.Value) != 0)
        {
            return false;
        }
        CimMethodParametersCollection cimMethodParametersCollection2 = new CimMethodParametersCollection();
        cimMethodParametersCollection2.Add(CimMethodParameter.Create("IsReadOnly", isReadOnly, CimType.Boolean, CimFlags.In));
        cimMethodParametersCollection2.Add(CimMethodParameter.Create("NoDefaultDriveLetter", newValue, CimType.Boolean, CimFlags.In));
        cimMethodParametersCollection2.Add(CimMethodParameter.Create("IsActive", isActive, CimType.Boolean, CimFlags.In));
        cimMethodParametersCollection2.Add(CimMethodParameter.Create("IsHidden", isHidden, CimType.Boolean, CimFlags.In));
        CimMethodResult cimMethodResult2 = CimSession.InvokeMethod(partition, "SetAttributes", cimMethodParametersCollection2);
        if (cimMethodResult2 == null || cimMethodResult2.ReturnValue == null || cimMethodResult2.ReturnValue.Value == null)
        {
            return false;
        }
        if (Convert.ToInt32(cimMethodResult2.ReturnValue.Value) != 0)
        {
            return false;
        }
        return true;
    }

    public void RestartSystem()
    {
        // ReasonCode and Flags go unchanged to Win32ShutdownTracker with a Timeout of 5 and an
        // empty comment; each CimType must match the method's declared parameter type.
        int reasonCode = 2;
        int flags = 6;
        CimMethodParametersCollection cimMethodParametersCollection = new CimMethodParametersCollection();
        cimMethodParametersCollection.Add(CimMethodParameter.Create("Timeout", 5, CimType.UInt32, CimFlags.In));
        cimMethodParametersCollection.Add(CimMethodParameter.Create("Comment", "", CimType.String, CimFlags.In));
        cimMethodParametersCollection.Add(CimMethodParameter.Create("ReasonCode", reasonCode, CimType.UInt32, CimFlags.In));
        cimMethodParametersCollection.Add(CimMethodParameter.Create("Flags", flags, CimType.SInt32, CimFlags.In));
        IEnumerable<CimInstance> instances = CimSession.EnumerateInstances(Cimv2Namespace, OsClassName);
        // The method runs on the first Win32_OperatingSystem instance, and First throws if none is
        // returned; a nonzero result is thrown in hex, e.g. 26 appears as 1A.
        int returnValue = Convert.ToInt32(CimSession.InvokeMethod(instances.First(), RebootMethodName, cimMethodParametersCollection).ReturnValue.Value);
        if (returnValue != 0)
        {
            throw new SetupException(InternalErrorCode.CimHelper_RestartFailed, $"Invoking restart failed with code {returnValue:X}");
        }
    }

    private IEnumerable<CimInstance> EnumerateCimInstances(string className)
    {
        // Up to three attempts, but only a CimException triggers a retry, so a SetupException from
        // session creation propagates at once. The 5-second sleep also follows the last failure,
        // so three failures wait about 15 seconds before throwing.
        for (int attemptsLeft = 3; attemptsLeft > 0; attemptsLeft--)
        {
            try
            {
                // ToList forces enumeration inside the try, so errors raised while reading results
                // are caught and retried too.
                return CimSession.EnumerateInstances(Cimv2Namespace, className).ToList();
            }
            catch (CimException ex)
            {
                _logger.Warn($"Enumerating {className} failed with error: {ex.Message}. Retrying...");
            }
            Thread.Sleep(5000);
        }
        throw new SetupException(InternalErrorCode.CimHelper_EnumerationFailed, "Failed to enumerate " + className + " classes");
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            // The backing field is checked instead of the property so that disposing never opens a
            // session just to close it; disposedValue makes repeated calls no-ops.
            if (disposing && _cimSession != null)
            {
                CimSession.Close();
                CimSession.Dispose();
            }
            disposedValue = true;
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
