/*
 * Maps internal error codes to messages and handles exceptions; DisplayMessage carries a pair of
 * strings for display.
 */
using System;

namespace Domain.Interfaces
{
    public interface IExceptionHandler
    {
        string GetErrorMessage(InternalErrorCode errorCode);
        void Handle(Exception exception);
        event EventHandler<(string, string)> DisplayMessage;
    }
}
