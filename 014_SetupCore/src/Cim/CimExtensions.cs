/*
 * Reads a named property from a CIM instance's property collection and casts it to the requested
 * type. When the property is missing or its value is null, it returns a fallback value instead.
 */
using System;
using System.Linq;
using Microsoft.Management.Infrastructure;
using Microsoft.Management.Infrastructure.Generic;

namespace SetupCore.Cim;

public static class CimExtensions
{
    public static T GetPropertyValueAs<T>(this CimKeyedCollection<CimProperty> cimInstanceProperties, string name)
    {
        T value = default;

        // Needed conversion for string cannot be empty string if null requested
        if (typeof(T) == typeof(string))
        {
            // For string the fallback is String.Empty rather than null. Callers can therefore call
            // methods such as ToLower on a missing text property. For any other type the fallback
            // stays default, e.g. null for IEnumerable<string>.
            value = (T)Convert.ChangeType(String.Empty, typeof(T));
        }

        var exist = cimInstanceProperties.Any(p => p.Name == name);

        if (!exist)
        {
            return value;
        }

        var cimValue = cimInstanceProperties[name].Value;

        if (cimValue == null)
        {
            return value;
        }

        // This is a plain runtime cast, so the stored value must already be of type T or
        // convertible by reference or unboxing; no value conversion happens here.
        return (T)cimValue;
    }
}
