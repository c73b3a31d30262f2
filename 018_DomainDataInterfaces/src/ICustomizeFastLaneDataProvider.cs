using System.Collections.Generic;
using Domain.Interfaces;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// User-pinned file and folder hints of one drive's cache.
    /// </summary>
    public interface ICustomizeFastLaneDataProvider
    {
        IOperationStatus CanRun();
        IOperationStatus Enable();
        IOperationStatus Disable();
        IOperationStatus GetCustomizeFastLaneStatus(out CustomizeFastLaneStatus status);
        /// <summary>
        /// results holds one entry per hint, with its own outcome.
        /// </summary>
        IOperationStatus AddHints(IEnumerable<string> hints, out List<(string Hint, CustomizeFastLaneHintResult Result)> results);
        IOperationStatus RemoveHints(IEnumerable<string> hints, out List<(string Hint, CustomizeFastLaneHintResult Result)> results);
        IOperationStatus GetFileHints(out List<string> fileHints);
        IOperationStatus GetFolderHints(out List<string> folderHints);
    }
}
