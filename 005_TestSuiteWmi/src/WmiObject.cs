/*
 * Base for the WMI wrappers: it stores a WMI path and reads properties, returning a default when
 * the read throws.
 */
using System.Management;

namespace TestSuite.Wmi
{
	public class WmiObject
	{
	    protected string WmiPath { get; set; }

	    protected static object GetPropertyOrDefault(ManagementObject mo, string property, object defaultValue)
		{
			try
			{
				return mo[property];
			}
			catch
			{
				return defaultValue;
			}
		}
	}
}
