/*
 * Builds the failure step from either an exception or a list of internal error codes. Each error
 * becomes a user-friendly message through the error-codes handler. Both constructors check the
 * logger and handler, set the close reason to INSTALL_FAILURE with ShouldPromptOpened cleared, and
 * wire Quit to the caller's cancel action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Interfaces;
using Interfaces.ViewModels;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.SystemApi;
using ViewModels.Base;

namespace ViewModels.SetupSteps
{
    public class SetupFailedViewModel : StepViewModelBase, ISetupStepViewModel
    {
        private const string _dataTemplate = "SetupFailedDataTemplate";
        private readonly ILogger _logger;

        /// <summary>
        /// The messages are computed once here, so ErrorMessages is fixed for the life of the step.
        /// </summary>
        public SetupFailedViewModel(ILogger logger, Exception exception, IErrorCodesHandler errorCodesHandler, Action cancelAction)
        {
            logger.ThrowOnNull(nameof(logger));
            errorCodesHandler.ThrowOnNull(nameof(errorCodesHandler));
            _logger = logger;
            CloseReason.CloseRetCode = WindowsError.INSTALL_FAILURE;
            CloseReason.ShouldPromptOpened = false;
            ErrorMessages = GetErrorMessages(errorCodesHandler, exception);
            QuitCommand = new RelayCommand(cancelAction);
        }

        public SetupFailedViewModel(ILogger logger, IEnumerable<InternalErrorCode> errorCodes, IErrorCodesHandler errorCodesHandler, Action cancelAction)
        {
            logger.ThrowOnNull(nameof(logger));
            errorCodesHandler.ThrowOnNull(nameof(errorCodesHandler));
            _logger = logger;
            CloseReason.CloseRetCode = WindowsError.INSTALL_FAILURE;
            CloseReason.ShouldPromptOpened = false;
            ErrorMessages = GetErrorMessages(errorCodesHandler, errorCodes);
            QuitCommand = new RelayCommand(cancelAction);
        }

        public string DataTemplate => _dataTemplate;

        /// <summary>
        /// Read from the logger on each access rather than stored, so it reflects the logger's
        /// current path.
        /// </summary>
        public string LogPath => _logger.LogPath;

        public IEnumerable<string> ErrorMessages { get; }

        public ICommand QuitCommand { get; }

        /// <summary>
        /// Produces one message per code, in input order. Duplicate codes give duplicate messages,
        /// and an empty sequence gives an empty list.
        /// </summary>
        private IEnumerable<string> GetErrorMessages(IErrorCodesHandler errorCodesHandler, IEnumerable<InternalErrorCode> errors)
        {
            List<string> messages = new List<string>();
            foreach (InternalErrorCode error in errors)
            {
                messages.Add(errorCodesHandler.GetUserFriendlyMessage(error));
            }
            return messages;
        }

        private IEnumerable<string> GetErrorMessages(IErrorCodesHandler errorCodesHandler, Exception exception)
        {
            List<string> messages = new List<string>();
            // An AggregateException is flattened one level. Each inner exception gets its own
            // message and the wrapper itself gets none, so two inner failures give two lines. A
            // nested aggregate inside is passed to the handler as it is.
            if (exception is AggregateException aggregateException)
            {
                foreach (Exception e in aggregateException.InnerExceptions)
                {
                    messages.Add(errorCodesHandler.GetUserFriendlyMessage(e));
                }
            }
            else
            {
                messages.Add(errorCodesHandler.GetUserFriendlyMessage(exception));
            }
            return messages;
        }
    }
}
