/*
 * Exception raised when native driver installation fails, carrying an InternalErrorCode through
 * SetupException, optionally with an inner exception. The protected constructor hands serialized
 * state to the base so the [Serializable] type can be restored.
 */
using System;
using System.Runtime.Serialization;
using SetupCore.Interfaces;

namespace SetupCore.Driver
{
    [Serializable]
    public class DriverInstallerException : SetupException
    {
        public DriverInstallerException(InternalErrorCode internalErrorCode, string message)
            : base(internalErrorCode, message)
        {
        }

        public DriverInstallerException(InternalErrorCode internalErrorCode, string message, Exception innerException)
            : base(internalErrorCode, message, innerException)
        {
        }

        protected DriverInstallerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
