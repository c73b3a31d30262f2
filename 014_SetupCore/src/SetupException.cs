/*
 * Exception type for setup failures that pairs the message and inner exception with an
 * InternalErrorCode a caller can branch on. The parameterless constructor leaves the code at its
 * default value, and UefiManagerException builds on this type.
 */
using System;
using System.Runtime.Serialization;

namespace SetupCore
{
    [Serializable]
    public class SetupException : Exception
    {
        public Interfaces.InternalErrorCode InternalErrorCode { get; set; }

        public SetupException()
        {
            InternalErrorCode = default;
        }

        public SetupException(Interfaces.InternalErrorCode internalErrorCode, string message) : base(message)
        {
            InternalErrorCode = internalErrorCode;
        }

        public SetupException(Interfaces.InternalErrorCode internalErrorCode, string message, Exception innerException) : base(message, innerException)
        {
            InternalErrorCode = internalErrorCode;
        }

        protected SetupException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
