/*
 * Summarises the per-hint results of an add or remove request into a fail count, a status and a
 * localised message. Populate sets all three on every call, so one instance can be reused across
 * requests. Each property raises a change notification only when its value actually changes.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class HintsOutcomeViewModel : NotifyPropertyChanged, IHintsOutcomeViewModel
    {
        IResourceFetcher _resourceFetcher;

        private string _message;
        private int _failCount;
        private HintsRequestStatus _status;

        public HintsOutcomeViewModel(IResourceFetcher resourceFetcher)
        {
            _resourceFetcher = resourceFetcher;
            _message = string.Empty;
            _failCount = 0;
            _status = HintsRequestStatus.Success;
        }

        public string Message
        {
            get => _message;
            private set
            {
                if (_message != value)
                {
                    _message = value;
                    OnPropertyChanged();
                }
            }
        }

        public int FailCount
        {
            get => _failCount;
            private set
            {
                if (_failCount != value)
                {
                    _failCount = value;
                    OnPropertyChanged();
                }
            }
        }

        public HintsRequestStatus Status
        {
            get => _status;
            private set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged();
                }
            }
        }

        public void Populate(List<(string, CustomizeFastLaneHintResult)> hintResults, bool itemsAdded)
        {
            // Every result other than Success counts as a failure, whatever its specific value.
            FailCount = hintResults.Count(h => h.Item2 != CustomizeFastLaneHintResult.Success);

            // Both resources are formatted below with the success count as the first argument and
            // the total as the second.
            string message = itemsAdded ?
                _resourceFetcher.Fetch(ResourceKeys.MESSAGE_ADD_HINT) :
                _resourceFetcher.Fetch(ResourceKeys.MESSAGE_REMOVE_HINT);

            // This branch is checked first, so an empty result list reports Success with zero of
            // zero.
            if (FailCount == 0)
            {
                // all good
                Message = string.Format(message, hintResults.Count, hintResults.Count);
                Status = HintsRequestStatus.Success;
            }
            else if (FailCount == hintResults.Count)
            {
                // all failed
                Message = string.Format(message, 0, hintResults.Count);
                Status = HintsRequestStatus.Fail;
            }
            else
            {
                // Example: five results with two failures give 3 passes, a message formatted with
                // 3 and 5, and MixedRequests.
                int passes = hintResults.Count - FailCount;
                Message = string.Format(message, passes, hintResults.Count);
                Status = HintsRequestStatus.MixedRequests;
            }
        }
    }
}
