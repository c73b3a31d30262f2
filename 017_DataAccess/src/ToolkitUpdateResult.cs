/*
 * Immutable outcome of a package install: the async operation's final status, whether the package
 * was registered, and the deployment's error text and extended error.
 */
using System;
using Domain.DataInterfaces;
using Windows.Foundation;

namespace Data.Access
{
    /// <summary>
    /// How an update install ended, as the package deployment reported it.
    /// </summary>
    public class ToolkitUpdateResult : IToolkitUpdateResult
    {
        public ToolkitUpdateResult(AsyncStatus operationStatus, bool isRegistered, string errorText, Exception errorCode)
        {
            OperationStatus = operationStatus;
            IsRegistered = isRegistered;
            ErrorText = errorText;
            ErrorCode = errorCode;
        }

        public AsyncStatus OperationStatus { get; }
        public bool IsRegistered { get; }
        public string ErrorText { get; }
        /// <summary>
        /// Holds the extended error as an Exception object, not as a numeric code.
        /// </summary>
        public Exception ErrorCode { get; }
    }
}
