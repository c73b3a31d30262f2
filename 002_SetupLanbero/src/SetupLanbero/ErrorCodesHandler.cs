using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Interfaces;
using SetupCore;
using SetupCore.Interfaces;

namespace SetupLanbero
{
    /// <summary>
    /// Sorts error codes by their attributes: a code marked [Warning] is a warning, any other is
    /// fatal. A warning is shown to the user when it names a data template. A code's user message
    /// is its [ResourceKey], which the view turns into text; a code without one is shown by name
    /// and number.
    /// </summary>
    public class ErrorCodesHandler : IErrorCodesHandler
    {
        public string GetUserFriendlyMessage(Exception exception)
        {
            if (exception is SetupException setupException)
            {
                return GetUserFriendlyMessage(setupException.InternalErrorCode);
            }

            return exception.Message;
        }

        public string GetUserFriendlyMessage(InternalErrorCode code)
        {
            var resourceKey = GetAttribute<ResourceKeyAttribute>(code)?.ResourceKey;
            return resourceKey ?? $"{code} ({(int)code})";
        }

        public IEnumerable<string> GetFilteredWarningsDataTemplates(IEnumerable<InternalErrorCode> warnings)
        {
            return GetWarningCodesForUser(warnings).Select(code => GetAttribute<WarningAttribute>(code).ResourceKey).Distinct().ToList();
        }

        public IEnumerable<InternalErrorCode> GetFatalErrors(IEnumerable<InternalErrorCode> errors)
        {
            return errors.Where(code => GetAttribute<WarningAttribute>(code) == null).ToList();
        }

        public IEnumerable<InternalErrorCode> GetWarningCodesForUser(IEnumerable<InternalErrorCode> errors)
        {
            return errors.Where(code => GetAttribute<WarningAttribute>(code)?.HasUserMessage == true).ToList();
        }

        private static T GetAttribute<T>(InternalErrorCode code) where T : Attribute
        {
            return typeof(InternalErrorCode).GetField(code.ToString())?.GetCustomAttribute<T>();
        }
    }
}
