/*
 * Presents a per-device choice between diagnostic scan kinds, keeping one scan view model per kind
 * in a dictionary and exposing the one that matches the selected kind. The constructor selects the
 * Short kind, loads the device's SMART list and the last scan result with its power-on hours, and
 * then subscribes to the status event of every scan view model. Changing the selection swaps the
 * exposed view model and raises a notification with an empty property name, so bindings refresh
 * every property, including the localized messages that embed the selected kind. Whenever any scan
 * reports a status change while it is not running, the last-result info is loaded again.
 */
using System.Numerics;
using Domain.Interfaces;
using Domain.Utils;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class DiagnosticScanSelectionViewModel : NotifyPropertyChanged, IDiagnosticScanSelectionViewModel
    {
        /// <summary>
        /// Supplied by the caller. Its keys become PossibleDiagScans in the dictionary's
        /// enumeration order, and every value is subscribed to at construction.
        /// </summary>
        private IDictionary<DiagnosticScanType, IDiagnosticScanViewModel> _diagnosticScansPerType;
        private uint _deviceNumber;
        private DiagnosticScanType _diagnosticScanEnum;
        private IDiagnosticScanViewModel _diagnosticScanViewModel;
        private IGetDiagnosticScanResultsUseCase _getDiagnosticScanResultsUseCase;
        private IPerformDeviceSmartUseCase _performDeviceSmartUseCase;
        /// <summary>
        /// Stays at zero until a power-on value is returned. A later null value leaves the previous
        /// number in place.
        /// </summary>
        private BigInteger _diagnosticScanLastResultPowerOnHours;
        /// <summary>
        /// Starts null and is overwritten only by a non-null result, so an empty lookup keeps the
        /// last shown result.
        /// </summary>
        private IDiagnosticScanResultDto _diagnosticScanLastResult;
        private IResourceFetcher _resourceFether;

        public DiagnosticScanSelectionViewModel(
            uint deviceNumber,
            IDictionary<DiagnosticScanType, IDiagnosticScanViewModel> diagnostiScansPerType,
            IGetDiagnosticScanResultsUseCase getDiagnosticScanResultsUseCase,
            IPerformDeviceSmartUseCase performDeviceSmartUseCase,
            IResourceFetcher resourceFetcher)
        {
            ArgumentNullException.ThrowIfNull(diagnostiScansPerType);
            ArgumentNullException.ThrowIfNull(getDiagnosticScanResultsUseCase);
            ArgumentNullException.ThrowIfNull(performDeviceSmartUseCase);
            ArgumentNullException.ThrowIfNull(resourceFetcher);

            _resourceFether = resourceFetcher;
            _deviceNumber = deviceNumber;
            _diagnosticScansPerType = diagnostiScansPerType;
            _getDiagnosticScanResultsUseCase = getDiagnosticScanResultsUseCase;
            _performDeviceSmartUseCase = performDeviceSmartUseCase;
            // The default selection must be set before the lookup below. The dictionary must
            // contain DiagnosticScanType.Short, or construction throws KeyNotFoundException.
            _diagnosticScanEnum = DiagnosticScanType.Short;
            // Captured once, so keys added to the dictionary later do not appear in this list.
            PossibleDiagScans = _diagnosticScansPerType.Select(x => x.Key).ToList();
            _diagnosticScanViewModel = _diagnosticScansPerType[SelectedDiagnosticScanType];
            // Calls both use cases synchronously inside the constructor, so the device is queried
            // while the object is being built.
            PopulateDSLastResultInfo();
            // Runs after the initial load, so only later status changes trigger reloads.
            SubscribeToRunCompletedEvent();
        }

        public IDiagnosticScanViewModel DiskDiagnosticScanViewModel
        {
            get
            {
                return _diagnosticScanViewModel;
            }

            set
            {
                _diagnosticScanViewModel = value;
                OnPropertyChanged(nameof(DiskDiagnosticScanViewModel));
            }
        }

        public List<DiagnosticScanType> PossibleDiagScans { get; }

        public IDiagnosticScanResultDto DiagnosticScanLastResult
        {
            get
            {
                return _diagnosticScanLastResult;
            }

            private set
            {
                _diagnosticScanLastResult = value;
                OnPropertyChanged(nameof(DiagnosticScanLastResult));
            }
        }

        public BigInteger DiagnosticScanLastResultPowerOnHours
        {
            get
            {
                return _diagnosticScanLastResultPowerOnHours;
            }

            private set
            {
                _diagnosticScanLastResultPowerOnHours = value;
                OnPropertyChanged(nameof(DiagnosticScanLastResultPowerOnHours));
            }
        }

        public DiagnosticScanType SelectedDiagnosticScanType
        {
            get
            {
                return _diagnosticScanEnum;
            }

            // Assigning the current value does nothing. A new value first swaps
            // DiskDiagnosticScanViewModel, which raises its own notification, and then raises an
            // empty-name notification. Under the INotifyPropertyChanged convention, an empty name
            // means all properties changed. A value that is not a key of the dictionary makes the
            // lookup throw KeyNotFoundException.
            set
            {
                if (value != _diagnosticScanEnum)
                {
                    _diagnosticScanEnum = value;
                    ScanTypeChanged();
                    OnPropertyChanged(string.Empty);
                }
            }
        }

        public string PassMsg
        {
            get
            {
                // Rebuilt on every read, so the text always follows the current selection: the
                // kind's text, a space, then the Passed text.
                return _resourceFether.GetEnumString(SelectedDiagnosticScanType) + " " + _resourceFether.Fetch(ResourceKeys.Passed);
            }
        }

        public string FailMsg
        {
            get
            {
                return _resourceFether.GetEnumString(SelectedDiagnosticScanType) + " " + _resourceFether.Fetch(ResourceKeys.Failed);
            }
        }

        public string ThrotledMsg
        {
            get
            {
                return _resourceFether.GetEnumString(SelectedDiagnosticScanType) + " " + _resourceFether.Fetch(ResourceKeys.Throttled);
            }
        }

        public string StopMsg
        {
            get
            {
                // Unlike the other messages, the help text comes first and the kind's text last.
                return _resourceFether.Fetch(ResourceKeys.StopHelpText) + " " + _resourceFether.GetEnumString(SelectedDiagnosticScanType);
            }
        }

        /// <summary>
        /// This keeps only the text before the first space of the enum string, or the whole string
        /// when it contains no space.
        /// </summary>
        public string ProgressStatus
        {
            get
            {
                string enumStr = _resourceFether.GetEnumString(SelectedDiagnosticScanType);
                return enumStr.Split(' ')[0] + " " + _resourceFether.Fetch(ResourceKeys.InProcess);
            }
        }

        public bool IsRunning
        {
            get
            {
                // Reads through to the selected scan only. This class raises no notification of
                // its own for it apart from the all-properties notification on a selection change.
                return DiskDiagnosticScanViewModel.IsRunning;
            }
        }

        private void ScanTypeChanged()
        {
            DiskDiagnosticScanViewModel = _diagnosticScansPerType[SelectedDiagnosticScanType];
        }

        private void PopulateDSLastResultInfo()
        {
            // The SMART list is passed by reference in the next call, so the use case can read it
            // or replace it.
            var devices = _performDeviceSmartUseCase.GetDeviceSmartList(_deviceNumber);

            var (result, powerOn) = _getDiagnosticScanResultsUseCase.GetDstLastResultInfo(_deviceNumber, ref devices);

            // Each value is applied independently: a null result with a non-null power-on value
            // still updates the hours.
            if (result is not null)
            {
                DiagnosticScanLastResult = result;
            }

            if (powerOn is not null)
            {
                // Cast to BigInteger only after the null check.
                DiagnosticScanLastResultPowerOnHours = (BigInteger)powerOn;
            }
        }

        private void SubscribeToRunCompletedEvent()
        {
            // Every scan view model is subscribed, not only the selected one, so a run that
            // finishes on an unselected kind still refreshes the last result.
            foreach (var diagnosticScanViewModel in _diagnosticScansPerType)
            {
                diagnosticScanViewModel.Value.FeatureStatusEventHandler += OnFeatureStatusChanged;
            }
        }

        private void OnFeatureStatusChanged(object sender, EventArgs e)
        {
            // The direct cast throws InvalidCastException for a sender of another type. A null
            // sender passes the cast and is filtered out on the next line.
            var diagnosticScanViewModel = (IDiagnosticScanViewModel)sender;
            // Only a change to not-running reloads the data, so a scan starting does not query the
            // device again.
            if (diagnosticScanViewModel is not null && !diagnosticScanViewModel.IsRunning)
            {
                PopulateDSLastResultInfo();
            }
        }
    }
}
