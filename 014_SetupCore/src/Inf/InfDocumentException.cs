/*
 * Exception type for INF document errors that passes an InternalErrorCode, a message and an
 * optional inner exception to SetupException. The protected constructor forwards serialized state
 * to the base.
 */
using System;
using System.Runtime.Serialization;
using SetupCore.Interfaces;

namespace SetupCore.Inf
{
    public class InfDocumentException : SetupException
    {
        public InfDocumentException(InternalErrorCode internalErrorCode, string message)
            : base(internalErrorCode, message)
        {
        }

        public InfDocumentException(InternalErrorCode internalErrorCode, string message, Exception innerException)
            : base(internalErrorCode, message, innerException)
        {
        }

        protected InfDocumentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
