/*
 * The error type for the system API wrappers. It carries an InternalErrorCode with a message and
 * an optional inner exception, passing them to SetupException, and includes the serialization
 * constructor a [Serializable] exception needs.
 */
using System;
using System.Runtime.Serialization;
using SetupCore.Interfaces;

namespace SetupCore.SystemApi
{
    [Serializable]
    public class SystemApiException : SetupException
    {
        public SystemApiException(InternalErrorCode internalErrorCode, string message) : base(internalErrorCode, message)
        {
        }

        public SystemApiException(InternalErrorCode internalErrorCode, string message, Exception innerException) : base(
            internalErrorCode, message, innerException)
        {
        }

        protected SystemApiException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
