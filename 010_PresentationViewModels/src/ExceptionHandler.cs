using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    /// <summary>
    /// Logs every exception it is handed. An exception that comes from one of the application's
    /// own modules (its Source, or the Source of an exception inside it, is one of the not
    /// ignorable sources) is not ignorable: DisplayMessage is raised with a title and a message
    /// for the user. Any other exception is only logged.
    /// </summary>
    public class ExceptionHandler : IExceptionHandler
    {
        private readonly ILogger _logger;
        private readonly IResourceFetcher _resourceFetcher;
        private readonly string[] _notIgnorableExceptionSources;

        public ExceptionHandler(ILogger logger, IResourceFetcher resourceFetcher, string[] notIgnorableExceptionSources)
        {
            _logger = logger;
            _resourceFetcher = resourceFetcher;
            _notIgnorableExceptionSources = notIgnorableExceptionSources;
        }

        public event EventHandler<(string, string)> DisplayMessage;

        /// <summary>
        /// The user's message: the unrecoverable error text and the error code.
        /// </summary>
        public string GetErrorMessage(InternalErrorCode errorCode)
        {
            return $"{_resourceFetcher.Fetch("ErrorUnrecoverable")}{Environment.NewLine}{_resourceFetcher.Fetch("ErrorCode")}: {errorCode}";
        }

        public void Handle(Exception exception)
        {
            _logger.Error(exception, "Exception handled");

            if (IsIgnorable(exception))
            {
                _logger.Warn("Exception ignored: its source is not one of the application's modules");
                return;
            }

            InternalErrorCode errorCode = (exception as IStorageToolboxException)?.ErrorCode ?? InternalErrorCode.Unknown;
            DisplayMessage?.Invoke(this, (_resourceFetcher.Fetch("ErrorHeader"), GetErrorMessage(errorCode)));
        }

        /// <summary>
        /// A wrapper made where the exception was caught has no Source of its own, so the whole chain
        /// of inner exceptions is looked at (every one of an AggregateException's).
        /// </summary>
        private bool IsIgnorable(Exception exception)
        {
            if (exception == null)
                return true;

            if (_notIgnorableExceptionSources.Contains(exception.Source))
                return false;

            if (exception is AggregateException aggregateException)
                return aggregateException.InnerExceptions.All(IsIgnorable);

            return IsIgnorable(exception.InnerException);
        }
    }
}
