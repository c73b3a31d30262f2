/*
 * The parser's error type: it carries an InternalErrorCode with a message and an optional inner
 * exception, and passes all of them to SetupException.
 */
using System;
using System.Runtime.Serialization;
using SetupCore.Interfaces;

namespace SetupCore.Inf
{
    [Serializable]
    public class InfParserException : SetupException
    {
        public InfParserException(InternalErrorCode internalErrorCode, string message) : base(internalErrorCode, message)
        {
        }

        public InfParserException(InternalErrorCode internalErrorCode, string message, Exception innerException) : base(internalErrorCode, message, innerException)
        {
        }

        /// <summary>
        /// The serialization constructor, used when a [Serializable] exception is rebuilt from
        /// stored data.
        /// </summary>
        protected InfParserException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
