/*
 * Adapts the toolkit's user assisted hinting to the domain interface. Each method calls the
 * matching toolkit method and passes the toolkit's StatusBase through the injected creator to get
 * an IOperationStatus. Toolkit data comes back through out parameters. Toolkit enums are mapped to
 * domain enums by name with Enum.Parse, so a toolkit value without a same-named domain value
 * throws ArgumentException instead of returning a status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.DataInterfaces;
using Domain.Interfaces;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// The user's file and folder hints of one drive's cache, over the toolkit's user assisted
    /// hinting. The toolkit's states and hint results have the same names as the domain's.
    /// </summary>
    public class CustomizeFastLaneDataProvider : ICustomizeFastLaneDataProvider
    {
        private readonly IUserAssistedHinting _hinting;
        /// <summary>
        /// Turns each toolkit StatusBase into the domain's status; every public method ends with
        /// exactly one call.
        /// </summary>
        private readonly Func<StatusBase, IOperationStatus> _operationStatusCreator;

        public CustomizeFastLaneDataProvider(IUserAssistedHinting hinting, Func<StatusBase, IOperationStatus> operationStatusCreator)
        {
            ArgumentNullException.ThrowIfNull(hinting);
            ArgumentNullException.ThrowIfNull(operationStatusCreator);
            _hinting = hinting;
            _operationStatusCreator = operationStatusCreator;
        }

        public IOperationStatus CanRun() => _operationStatusCreator(_hinting.CanRun());

        public IOperationStatus Enable() => _operationStatusCreator(_hinting.Enable());

        public IOperationStatus Disable() => _operationStatusCreator(_hinting.Disable());

        public IOperationStatus GetCustomizeFastLaneStatus(out CustomizeFastLaneStatus status)
        {
            // Unknown is the value left in place if the toolkit call does not write the ref; it is
            // then parsed like any other state.
            var state = UserAssistedHintingState.Unknown;
            var result = _hinting.GetFeatureStatus(ref state);
            // Set from state even when result reports failure, and before the status is wrapped.
            status = Enum.Parse<CustomizeFastLaneStatus>(state.ToString());
            return _operationStatusCreator(result);
        }

        public IOperationStatus AddHints(IEnumerable<string> hints, out List<(string Hint, CustomizeFastLaneHintResult Result)> results)
        {
            var requests = new List<UserAssitedHintingRequest>();
            // The toolkit fills requests with the per-hint outcomes. Hints is this method's own
            // parameter, so a reference the toolkit writes back does not reach the caller.
            var result = _hinting.AddHint(ref hints, ref requests);
            results = ToHintResults(requests);
            return _operationStatusCreator(result);
        }

        public IOperationStatus RemoveHints(IEnumerable<string> hints, out List<(string Hint, CustomizeFastLaneHintResult Result)> results)
        {
            var requests = new List<UserAssitedHintingRequest>();
            var result = _hinting.RemoveHint(ref hints, ref requests);
            results = ToHintResults(requests);
            return _operationStatusCreator(result);
        }

        public IOperationStatus GetFileHints(out List<string> fileHints)
        {
            // Starts as an empty list, so the out value is a list even when the toolkit adds
            // nothing.
            fileHints = new List<string>();
            return _operationStatusCreator(_hinting.GetFileHints(ref fileHints));
        }

        public IOperationStatus GetFolderHints(out List<string> folderHints)
        {
            folderHints = new List<string>();
            return _operationStatusCreator(_hinting.GetFolderHints(ref folderHints));
        }

        private static List<(string Hint, CustomizeFastLaneHintResult Result)> ToHintResults(List<UserAssitedHintingRequest> requests)
        {
            // A null request list gives an empty result. Otherwise each request becomes (Path, the
            // domain result whose name equals r.Result's name).
            return (requests ?? new List<UserAssitedHintingRequest>())
                .Select(r => (r.Path, Enum.Parse<CustomizeFastLaneHintResult>(r.Result.ToString())))
                .ToList();
        }
    }
}
