/*
 * Declares read-only string contracts for a storage controller and for an Antecedent/Dependent
 * pair, which Win32ScsiController and Win32ScsiControllerDevice implement.
 */
namespace TestSuite.Wmi
{
	public interface IWin32StorageController
	{
        string Caption { get; }
        string CreationClassName { get;  }
		string DeviceID { get;  }
        string DriverName { get; }
        string Manufacturer { get; }
        string Name { get;  }
        string PNPDeviceID { get; }
        string Status { get;  }
	}

	public interface IWin32StorageControllerDevice
	{
        string Antecedent { get; }
        string Dependent { get; }
	}
}
