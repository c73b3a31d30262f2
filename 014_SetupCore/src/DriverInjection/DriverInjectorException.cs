/*
 * Setup exception thrown by DriverInjector, carrying an InternalErrorCode for the step that
 * failed, either creating the DISM session or injecting drivers. The protected constructor
 * supports serialization.
 */
using SetupCore.Interfaces;
using System;
using System.Runtime.Serialization;

namespace SetupCore.DriverInjection;

[Serializable]
public class DriverInjectorException : SetupException
{
    public DriverInjectorException(InternalErrorCode internalErrorCode, string message)
        : base(internalErrorCode, message)
    {
    }

    public DriverInjectorException(InternalErrorCode internalErrorCode, string message, Exception innerException)
        : base(internalErrorCode, message, innerException)
    {
    }

    protected DriverInjectorException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
