using System;
using Windows.Foundation;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// Outcome of an update install: how the deployment operation ended, whether the package got
    /// registered, and the error text and exception reported on failure.
    /// </summary>
    public interface IToolkitUpdateResult
    {
        AsyncStatus OperationStatus { get; }
        bool IsRegistered { get; }
        string ErrorText { get; }
        Exception ErrorCode { get; }
    }
}
