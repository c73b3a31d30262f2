/*
 * Exception for DISM failures, thrown by DismApi for an incompatible session and by DismApiNative
 * when a DISM call returns a non-zero HRESULT.
 */
using System;
using System.Runtime.Serialization;

namespace SetupCore.Dism;

public class DismException : Exception
{
    public DismException()
    {
    }

    public DismException(string message) : base(message)
    {
    }

    public DismException(string message, Exception innerException) : base(message, innerException)
    {
    }

    protected DismException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
