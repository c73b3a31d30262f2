/*
 * Populate takes pairs of a string and a CustomizeFastLaneHintResult plus an itemsAdded flag;
 * Message and Status then expose the outcome.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IHintsOutcomeViewModel : INotifyPropertyChanged
    {
        string Message { get; }
        HintsRequestStatus Status { get; }
        void Populate(List<(string, CustomizeFastLaneHintResult)> hintResults, bool itemsAdded);
    }
}
