using System;
using Domain.Interfaces;

namespace Domain.Utils
{
    /// <summary>
    /// An error of the application's own, carrying an InternalErrorCode that the exception handler
    /// turns into a user message. IsCritical marks errors the application cannot go on after.
    /// </summary>
    public class StorageToolboxException : Exception, IStorageToolboxException
    {
        public StorageToolboxException(InternalErrorCode errorCode, string message, Exception innerException = null, bool isCritical = false)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
            IsCritical = isCritical;
        }

        public InternalErrorCode ErrorCode { get; }

        public bool IsCritical { get; set; }
    }
}
