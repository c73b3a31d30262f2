/*
 * Wraps a native user-hinting feature object in managed calls. Each call creates a fresh Status,
 * passes its native handle to the native method and returns it, so the caller reads success or
 * failure from that status. AddHint and RemoveHint walk the paths with one shared Status and
 * record a translated result per path. The finalizer calls Dispose(false), and
 * PerformFinalizerDispose frees the native object through Module1.delete.
 */
using System;
using System.Collections.Generic;
using ManagedTDK.Interfaces;
using tdk.features.user_assisted_hinting;

namespace ManagedTDK
{
    /// <summary>
    /// User assisted hinting: files and folders the drive is told to keep in its fast region.
    /// Each path gets its own result; the returned status tells whether the feature ran.
    /// </summary>
    public partial class UserAssistedHintingManaged
    {
        /// <summary>
        /// Passed to Module1.delete together with the native pointer when the object is freed.
        /// </summary>
        private const ulong nativeTypeAllocationBytes = 448uL;

        ~UserAssistedHintingManaged()
        {
            Dispose(false);
        }

        public unsafe StatusBase CanRun()
        {
            var status = new Status();
            userHintingFeature->CanRun(status.getStatus());
            return status;
        }

        public unsafe StatusBase Enable()
        {
            var status = new Status();
            userHintingFeature->SetEnabled(status.getStatus(), true);
            return status;
        }

        public unsafe StatusBase Disable()
        {
            var status = new Status();
            userHintingFeature->SetEnabled(status.getStatus(), false);
            return status;
        }

        public unsafe StatusBase GetFeatureStatus(ref UserAssistedHintingState featureStatus)
        {
            var status = new Status();
            int state = userHintingFeature->GetState(status.getStatus());
            // On failure the raw state is not used and Unknown is written instead, so the ref
            // value is set either way.
            featureStatus = status.IsSuccess ? (UserAssistedHintingState)state : UserAssistedHintingState.Unknown;
            return status;
        }

        public unsafe StatusBase AddHint(ref IEnumerable<string> paths, ref List<UserAssitedHintingRequest> results)
        {
            var status = new Status();
            var requests = new List<UserAssitedHintingRequest>();
            foreach (var path in paths)
            {
                // The same Status goes to every call, so the loop stops at the first failing path.
                // That path and all later ones get no entry, and the returned status holds the
                // failure. For paths a, b, c with b failing, results holds only a.
                var result = userHintingFeature->AddHint(status.getStatus(), path);
                if (!status.IsSuccess)
                {
                    break;
                }
                requests.Add(new UserAssitedHintingRequest { Path = path, Result = TranslateStatusCode(result) });
            }
            // This replaces the caller's list rather than adding to it.
            results = requests;
            return status;
        }

        public unsafe StatusBase RemoveHint(ref IEnumerable<string> paths, ref List<UserAssitedHintingRequest> results)
        {
            var status = new Status();
            var requests = new List<UserAssitedHintingRequest>();
            foreach (var path in paths)
            {
                // Works like AddHint: the first failure ends the loop, and only the paths before
                // it get a result.
                var result = userHintingFeature->RemoveHint(status.getStatus(), path);
                if (!status.IsSuccess)
                {
                    break;
                }
                requests.Add(new UserAssitedHintingRequest { Path = path, Result = TranslateStatusCode(result) });
            }
            results = requests;
            return status;
        }

        public unsafe StatusBase GetFileHints(ref List<string> files)
        {
            var status = new Status();
            // false asks for file hints and true, in GetFolderHints, for folder hints; the list is
            // assigned whatever the status says.
            files = userHintingFeature->GetHints(status.getStatus(), false);
            return status;
        }

        public unsafe StatusBase GetFolderHints(ref List<string> Folders)
        {
            var status = new Status();
            Folders = userHintingFeature->GetHints(status.getStatus(), true);
            return status;
        }

        private unsafe void PerformFinalizerDispose()
        {
            // Checking for null and resetting to null make a repeated call do nothing, so the
            // native object is freed at most once.
            if (userHintingFeature != null)
            {
                Module1.delete(userHintingFeature, nativeTypeAllocationBytes);
                userHintingFeature = null;
            }
        }
    }
}
