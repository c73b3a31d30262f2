/*
 * Backs the view for configuring a fast-lane cache on one device. It maps the entity's status to a
 * visual status, lists file and folder hints, and runs enable, disable, add-hint and remove-hint
 * operations through the perform use case. Each operation first shows InProgress through
 * SetVisualStatus, then awaits the use case and recomputes the visual status from _cflStatus. A
 * successful enable or disable also rescans and raises rescan and go-to-drive events for the
 * device. Exclusive-feature events re-run the status mapping. Hint results are summarised in one
 * outcome view model created in the constructor.
 */
using Domain.Interfaces;
using Presentation.Interfaces;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace Presentation.ViewModels
{
    public class CustomizeFastLaneViewModel : ExclusiveFeatureViewModelBase, ICustomizeFastLaneViewModel
    {
        private ICustomizeFastLaneEntity _entity;
        private IPerformCustomizeFastLaneUseCase _performUseCase;

        private Func<IHintEntity, IHintViewModel> _hintVmFactory;
        private Func<IHintsOutcomeViewModel> _hintsOutcomeCreator;

        private ObservableCollection<IHintViewModel> _hints;
        private IHintsOutcomeViewModel _outComeViewModel;
        private IResourceFetcher _resourceFetcher;

        /// <summary>
        /// Starts as Disabled until the constructor's SetVisualStatus call replaces it.
        /// </summary>
        private CustomizeFastLaneVisualStatus _visualStatus = CustomizeFastLaneVisualStatus.Disabled;
        /// <summary>
        /// Holds the last status from the entity or from Enable and Disable; AddHints and
        /// RemoveHints leave it unchanged.
        /// </summary>
        private CustomizeFastLaneStatus _cflStatus;
        private IRescanUseCase _rescanUseCase;

        private ILogger _logger;
        private uint _deviceNumber;

        /// <summary>
        /// Read once from the entity's CanRun in the constructor and used as the first gate in
        /// SetVisualStatus.
        /// </summary>
        private bool _isSupported;
        private bool _isDataLoading;
        private string _errorMessage;

        public CustomizeFastLaneViewModel(
            ILogger logger,
            IEventNotifier eventNotifier,
            ICustomizeFastLaneEntity customizeFastLaneEntity,
            IPerformCustomizeFastLaneUseCase performCustomizeFastLaneUseCase,
            Func<IHintEntity, IHintViewModel> hintVmFactory,
            Func<IHintsOutcomeViewModel> hintsOutcomeCreator,
            IResourceFetcher resourceFetcher,
            IRescanUseCase rescanUseCase,
            uint deviceNumber)
            : base(eventNotifier, performCustomizeFastLaneUseCase)
        {
            ArgumentNullException.ThrowIfNull(customizeFastLaneEntity);
            ArgumentNullException.ThrowIfNull(performCustomizeFastLaneUseCase);
            ArgumentNullException.ThrowIfNull(hintVmFactory);
            ArgumentNullException.ThrowIfNull(hintsOutcomeCreator);
            ArgumentNullException.ThrowIfNull(rescanUseCase);
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(eventNotifier);

            _resourceFetcher = resourceFetcher;

            // initialize cfl entity and use case
            _entity = customizeFastLaneEntity;
            _cflStatus = _entity.Status!;

            _performUseCase = performCustomizeFastLaneUseCase;
            _hintVmFactory = hintVmFactory;
            _hintsOutcomeCreator = hintsOutcomeCreator;
            _rescanUseCase = rescanUseCase;

            _isDataLoading = false;
            // Default message, kept until a failed enable or disable replaces it.
            _errorMessage = _resourceFetcher.Fetch(ResourceKeys.MESSAGE_NO_FIX_RUNNING);
            _isSupported = _entity.CanRun;

            // Others
            _logger = logger;
            _eventNotifier = eventNotifier;

            _deviceNumber = deviceNumber;

            _hints = new ObservableCollection<IHintViewModel>();
            // One outcome instance is reused; AddHintsAsync and RemoveHintsAsync repopulate it
            // instead of creating a new one.
            _outComeViewModel = _hintsOutcomeCreator();

            SetVisualStatus(_cflStatus);
        }

        // subscribing to event on exclusive use case
        public override void OnExclusiveFeatureStatusChanged(object sender, (FeatureName, bool, List<uint>) e)
        {
            SetVisualStatus(_cflStatus);
        }

        /// <summary>
        /// The order of checks decides the result: unsupported gives Disabled, then another running
        /// exclusive feature gives DisabledBecauseOtherExclusiveFeature, then isInProgress gives
        /// InProgress, and only then is the entity status mapped. Example: entity status Enabled
        /// with nothing else running gives ActiveOn.
        /// </summary>
        private void SetVisualStatus(
            CustomizeFastLaneStatus entityStatus,
            bool isInProgress = false)
        {
            if (!IsSupported)
            {
                VisualStatus = CustomizeFastLaneVisualStatus.Disabled;
                OnPropertyChanged(string.Empty);
                return;
            }

            if (_performUseCase.OtherRunningFeatureName.HasValue)
            {
                VisualStatus = CustomizeFastLaneVisualStatus.DisabledBecauseOtherExclusiveFeature;
                // This early return skips the all-properties notification below; only the
                // VisualStatus setter's notifications are raised.
                return;
            }

            if (isInProgress)
            {
                VisualStatus = CustomizeFastLaneVisualStatus.InProgress;
            }
            else
            {
                switch (entityStatus)
                {
                    case CustomizeFastLaneStatus.Disabled:
                        VisualStatus = CustomizeFastLaneVisualStatus.DefaultStandby;
                        break;
                    case CustomizeFastLaneStatus.Enabled:
                        VisualStatus = CustomizeFastLaneVisualStatus.ActiveOn;
                        break;
                    case CustomizeFastLaneStatus.CompletedSuccessfully:
                        VisualStatus = CustomizeFastLaneVisualStatus.CflRunned;
                        break;
                    case CustomizeFastLaneStatus.Shifting:
                        VisualStatus = CustomizeFastLaneVisualStatus.InProgress;
                        break;
                    case CustomizeFastLaneStatus.Unknown:
                        VisualStatus = CustomizeFastLaneVisualStatus.CFLNotSupported;
                        break;
                }
            }

            OnPropertyChanged(string.Empty);
        }

        public bool IsCflEnabled
        {
            // True only for DefaultStandby, which SetVisualStatus shows when the entity status is
            // Disabled.
            get => VisualStatus == CustomizeFastLaneVisualStatus.DefaultStandby;
        }

        public bool IsDataLoading
        {
            get => _isDataLoading;
            set
            {
                if (_isDataLoading != value)
                {
                    _isDataLoading = value;
                    OnPropertyChanged();
                }
            }
        }

        public CustomizeFastLaneVisualStatus VisualStatus
        {
            get => _visualStatus;
            set
            {
                if (_visualStatus != value)
                {
                    _visualStatus = value;
                    OnPropertyChanged();
                    // IsCflEnabled is computed from VisualStatus, so it is announced with every
                    // change.
                    OnPropertyChanged(nameof(IsCflEnabled));
                }
            }
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                if (_errorMessage != value)
                {
                    _errorMessage = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool IsSupported
        {
            get => _isSupported;
            private set
            {
                _isSupported = value;
            }
        }

        public ObservableCollection<IHintViewModel> Hints
        {
            get => _hints;
            private set
            {
                if (_hints != value)
                {
                    _hints = value;
                    OnPropertyChanged();
                }
            }
        }

        public IHintsOutcomeViewModel OutcomeViewModel
        {
            get => _outComeViewModel;
            private set
            {
                if (_outComeViewModel != value)
                {
                    _outComeViewModel = value;
                    OnPropertyChanged();
                }
            }
        }

        // let the client know if the population was finished successfully
        public async Task<bool> PopulateHints()
        {
            // clear hints on every population request
            // as this view model will be hosted by a UC control
            _hints.Clear();

            if (_performUseCase is not null)
            {
                try
                {
                    IsDataLoading = true;

                    // File hints are fetched first and folder hints are appended after them, so
                    // the list holds files and then folders.
                    List<IHintEntity> hintEntities = await _performUseCase.GetFileHints();
                    List<IHintEntity> folderHintEntities = await _performUseCase.GetFolderHints();
                    hintEntities.AddRange(folderHintEntities);

                    foreach (var hint in hintEntities)
                    {
                        IHintViewModel hintVm = _hintVmFactory(hint);
                        _hints.Add(hintVm);
                        if (hintVm.IsFolder)
                        {
                            // A folder's size is calculated after its view model is already in
                            // Hints.
                            hintVm.CalculateFolderSize();
                        }
                    }

                    // Raised once after the loop; each Add on the ObservableCollection also raises
                    // its own collection events.
                    OnPropertyChanged(nameof(Hints));
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Exception thrown while aggregating file and folder hints");
                    // Items added before the failure stay in Hints; false tells the caller the
                    // list may be incomplete.
                    return false;
                }
                finally
                {
                    // Runs on success and on failure, so the loading flag is cleared either way.
                    IsDataLoading = false;
                }
            }

            return true;
        }

        public async Task<bool> EnableAsync()
        {
            SetVisualStatus(_cflStatus, true);

            var enableResult = await _performUseCase.Enable();
            // Item1 reports success and Item2 the entity status after the attempt; the status is
            // stored even on failure so the reverted view matches it.
            _cflStatus = enableResult.Item2;

            if (enableResult.Item1)
            {
                // The rescan completes before the rescan and go-to-drive events are raised.
                await _rescanUseCase.RescanAsync();

                _eventNotifier.RaiseRescanEvent();
                // On success VisualStatus stays InProgress here; it changes when an
                // exclusive-feature event recomputes it from _cflStatus.
                _eventNotifier.RaiseGoToDriveEvent(_deviceNumber);
            }
            else
            {
                // Enable did not succeed, return to pre-in-progress status state
                SetVisualStatus(_cflStatus, false);
                ErrorMessage = _resourceFetcher.Fetch(ResourceKeys.MESSAGE_NO_CFL_RUNNING);
            }

            return enableResult.Item1;
        }

        public async Task<bool> DisableAsync()
        {
            SetVisualStatus(_cflStatus, true);

            // Same sequence as EnableAsync, with its own failure message.
            var disableResult = await _performUseCase.Disable();
            _cflStatus = disableResult.Item2;

            if (disableResult.Item1)
            {
                await _rescanUseCase.RescanAsync();

                _eventNotifier.RaiseRescanEvent();
                _eventNotifier.RaiseGoToDriveEvent(_deviceNumber);
            }
            else
            {
                // Disable did not succeed, return to pre-in-progress status state
                SetVisualStatus(_cflStatus, false);
                ErrorMessage = _resourceFetcher.Fetch(ResourceKeys.MESSAGE_NO_CFL_DISABLED);
            }

            return disableResult.Item1;
        }

        // fire off the use case and return the result back to he client for outcome view model to be populated
        public async Task<(bool, IHintsOutcomeViewModel)> AddHintsAsync(IEnumerable<string> hintsToAdd)
        {
            IsDataLoading = true;
            SetVisualStatus(_cflStatus, true);

            // fires off AddHint for each
            var result = await _performUseCase.AddHints(hintsToAdd);

            // populate outputting view model and return outcome
            OutcomeViewModel.Populate(result.Item2, true);
            // Populate updates the outcome's own properties; this call tells bindings on
            // OutcomeViewModel itself to refresh. The true passed above selects the add message.
            OnPropertyChanged(nameof(OutcomeViewModel));

            (bool, IHintsOutcomeViewModel) outcome = (result.Item1, OutcomeViewModel);

            // Recomputes from _cflStatus, which AddHints does not change, so the view returns to
            // its earlier status.
            SetVisualStatus(_cflStatus);
            IsDataLoading = false;
            return outcome;
        }

        public async Task<(bool, IHintsOutcomeViewModel)> RemoveHintsAsync()
        {
            IsDataLoading = true;
            // The selected paths are read through a deferred query over Hints, which runs when the
            // use case enumerates it.
            SetVisualStatus(_cflStatus, true);

            // Remove all Selected
            var hints = Hints.Where(h => h.IsSelected).Select(h => h.Path);

            // fires off RemoveHint for each
            var result = await _performUseCase.RemoveHints(hints);

            // populate outputting view model and return outcome
            OutcomeViewModel.Populate(result.Item2, false);
            // The false passed to Populate above selects the remove message.
            OnPropertyChanged(nameof(OutcomeViewModel));

            (bool, IHintsOutcomeViewModel) outcome = (result.Item1, OutcomeViewModel);

            SetVisualStatus(_cflStatus);
            IsDataLoading = false;
            return outcome;
        }

        // if valid, path will contain the drives partition mask on first characters
        public bool ValidatePaths(IEnumerable<string> paths)
        {
            // Builds an alternation of literal drive prefixes. Example: partitions C and D give
            // the pattern C:\\|D:\\, which matches the text C:\ or D:\. Distinct drops repeated
            // letters.
            string regexStr = string.Empty;

            foreach (var partitionLetter in _entity.Partitions.Select(p => p.Letter).Distinct())
            {
                regexStr += $"{partitionLetter}"+ ":\\\\" + "|";
            }

            //remove the last | character
            regexStr = regexStr.Remove(regexStr.Length - 1);

            foreach (var path in paths)
            {
                // Stops at the first path that does not match; an empty path collection returns
                // true.
                if (!Regex.IsMatch(path, regexStr))
                {
                    return false;
                }
            }

            return true;
        }

        public string GetFirstPartitionPath()
        {
            // Example: partitions with letters D and then E give D:\. With no partition letter,
            // the fallback below is returned.
            var first = _entity.Partitions.Select(x => x.Letter).FirstOrDefault();

            if (first is not null)
            {
                return first + ":\\";
            }

            return "C:\\"; //fallback
        }
    }
}
