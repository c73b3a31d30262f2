using SetupCore.Interfaces;
using System;
using System.Collections.Generic;

namespace Interfaces
{
    /// <summary>
    /// Filters and translates InternalErrorCode values for the error and warning pages.
    /// </summary>
    public interface IErrorCodesHandler
    {
        /// <summary>
        /// One overload works from a thrown exception, the other from an internal code.
        /// </summary>
        string GetUserFriendlyMessage(Exception exception);
        string GetUserFriendlyMessage(InternalErrorCode code);
        /// <summary>
        /// Removes duplicated warning according to setup warning page template.
        /// </summary>
        /// <param name="warnings">The warnings to file.</param>
        /// <returns>Filtered warnings templates names based on error codes.</returns>
        IEnumerable<string> GetFilteredWarningsDataTemplates(IEnumerable<InternalErrorCode> warnings);

        /// <summary>
        /// Returns only the fatal errors.
        /// </summary>
        IEnumerable<InternalErrorCode> GetFatalErrors(IEnumerable<InternalErrorCode> errors);

        /// <summary>
        /// Returns only the warning errors that should be shown to the user.
        /// </summary>
        IEnumerable<InternalErrorCode> GetWarningCodesForUser(IEnumerable<InternalErrorCode> errors);
    }
}
