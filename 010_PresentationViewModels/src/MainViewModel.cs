/*
 * Acts as the top-level view model. It holds the four container view models and the context
 * switcher, persists the temperature unit, theme and update-postponed flag through the settings
 * use case, and drives the toolkit update flow. The constructor loads saved settings.
 * SetVisualStatusAsync then queries the update check use case, maps the result onto VisualStatus
 * and keeps the returned entity, which UpdateToolkitAsync later hands to the install use case.
 * RescanAsync triggers a rescan, raises the rescan event and waits until no container reports that
 * it is updating.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Domain.Interfaces;
using Presentation.Interfaces;


namespace Presentation.ViewModels
{
    public class MainViewModel : NotifyPropertyChanged, IMainViewModel
    {
        #region Data Members

        private TemperatureUnit _selectedTempUnit;

        private ThemeSetting _selectedThemeSetting;
        private ISaveLoadAppSettingsUseCase _saveLoadAppSettingsUseCase;
        private IRescanUseCase _rescanUseCase;
        private IPerformToolkitUpdateUseCase _performToolkitUpdateUseCase;
        private ICheckForToolkitUpdateUseCase _checkForToolkitUpdateUseCase;
        private ILogger _logger;
        /// <summary>
        /// Result of the most recent update check. It is null until SetVisualStatusAsync succeeds,
        /// and is passed unchanged to the install call.
        /// </summary>
        private IToolkitUpdateEntity _toolkitUpdateEntity;
        /// <summary>
        /// Polling interval in milliseconds used by RescanAsync while waiting for the containers.
        /// </summary>
        private int _waitInterval = 100;
        private MainViewModelVisualStatus _visualStatus;
        private bool _isToolkitUpdatePostponed;

        #endregion

        #region Properties

        public IContextSwitcher ContextSwitcher { get; }

        public IAboutInformationViewModel AboutInformationViewModel { get; }

        public IDriveContainerViewModel DiskContainerViewModel { get; }

        public ISystemContainerViewModel SystemContainerViewModel { get; }

        public IRaidContainerViewModel RaidContainerVm { get; }
        // Temperature units

        public List<TemperatureUnit> PossibleTemperatureUnits { get; }

        public TemperatureUnit SelectedTemperatureUnit
        {
            get => _selectedTempUnit;
            // Each change is saved before the notification is raised; assigning the current value
            // neither saves nor notifies.
            set
            {
                if (value != _selectedTempUnit)
                {
                    _selectedTempUnit = value;
                    _saveLoadAppSettingsUseCase.SaveSetting(AppSettingsKeys.TemperatureUnit, _selectedTempUnit);
                    OnPropertyChanged(nameof(SelectedTemperatureUnit));
                }
            }
        }


        // Theme Setting
        public List<ThemeSetting> PossibleThemeSettings { get; }

        public ThemeSetting SelectedThemeSetting
        {
            get => _selectedThemeSetting;
            set
            {
                if (value != _selectedThemeSetting)
                {
                    _selectedThemeSetting = value;
                    _saveLoadAppSettingsUseCase.SaveSetting(AppSettingsKeys.ThemeMode, _selectedThemeSetting);
                    OnPropertyChanged(nameof(SelectedThemeSetting));
                }
            }
        }

        public IEventNotifier EventNotifier { get; }

        /// <summary>
        /// There is no equality check, so every assignment raises PropertyChanged, even with the
        /// same status.
        /// </summary>
        public MainViewModelVisualStatus VisualStatus
        {
            get => _visualStatus;
            set
            {
                _visualStatus = value;
                OnPropertyChanged(nameof(VisualStatus)); // Raise PropertyChanged event    
            }
        }

        public bool IsToolkitUpdatePostponed
        {
            get => _isToolkitUpdatePostponed;
            // Persists the flag on change but raises no PropertyChanged, so bindings are not told
            // about it.
            private set
            {
                if (value != _isToolkitUpdatePostponed)
                {
                    _isToolkitUpdatePostponed = value;
                    _saveLoadAppSettingsUseCase.SaveSetting(AppSettingsKeys.IsToolkitUpdatePostponed, _isToolkitUpdatePostponed);
                }
                
            }
        }

        #endregion

        #region Commands

        public ICommand PostponeToolkitUpdateCommand
        {
            // A new RelayCommand is built on each read; executing it marks the update as
            // postponed, which the setter saves.
            get
            {
                return new RelayCommand(() => { IsToolkitUpdatePostponed = true;}, null);
            }
        }
        #endregion

        public MainViewModel(IContextSwitcher contextSwitcher,
            ISystemContainerViewModel systemContainerViewModel,
            IDriveContainerViewModel diskCentricViewModel,
            IAboutInformationViewModel aboutInformationViewModel,
            IRaidContainerViewModel raidContainerViewModel,
            IEventNotifier eventNotifier,
            ISaveLoadAppSettingsUseCase saveLoadAppSettingsUseCase,
            IRescanUseCase rescanUseCase,
            IPerformToolkitUpdateUseCase performToolkitUpdateUseCase,
            ICheckForToolkitUpdateUseCase checkForToolkitUpdateUseCase,
            ILogger logger)
        {
            ArgumentNullException.ThrowIfNull(contextSwitcher);
            ArgumentNullException.ThrowIfNull(systemContainerViewModel);
            ArgumentNullException.ThrowIfNull(diskCentricViewModel);
            ArgumentNullException.ThrowIfNull(aboutInformationViewModel);
            ArgumentNullException.ThrowIfNull(raidContainerViewModel);
            ArgumentNullException.ThrowIfNull(eventNotifier);
            ArgumentNullException.ThrowIfNull(saveLoadAppSettingsUseCase);
            ArgumentNullException.ThrowIfNull(rescanUseCase);
            ArgumentNullException.ThrowIfNull(performToolkitUpdateUseCase);
            ArgumentNullException.ThrowIfNull(checkForToolkitUpdateUseCase);
            ArgumentNullException.ThrowIfNull(logger);
            AboutInformationViewModel = aboutInformationViewModel;
            DiskContainerViewModel = diskCentricViewModel;
            SystemContainerViewModel = systemContainerViewModel;
            RaidContainerVm = raidContainerViewModel;
            ContextSwitcher = contextSwitcher;
            EventNotifier = eventNotifier;
            _saveLoadAppSettingsUseCase = saveLoadAppSettingsUseCase;
            _rescanUseCase = rescanUseCase;
            _performToolkitUpdateUseCase = performToolkitUpdateUseCase;
            _checkForToolkitUpdateUseCase = checkForToolkitUpdateUseCase;
            _logger = logger;
            
            PossibleTemperatureUnits = new List<TemperatureUnit>
                { TemperatureUnit.Celsius, TemperatureUnit.Fahrenheit };

            PossibleThemeSettings = new List<ThemeSetting>
                { ThemeSetting.DarkMode, ThemeSetting.LightMode };

            // These assign through the properties. A loaded value that differs from the field's
            // default is saved back once, while a value equal to the default triggers neither a
            // save nor a notification.
            LoadTemperatureAppSettings();
            LoadThemeAppSettings();
            
            // Set on the field to skip the setter's save. A missing setting (null) compares
            // unequal to true, so it becomes false.
            _isToolkitUpdatePostponed = _saveLoadAppSettingsUseCase.LoadSetting<bool>(AppSettingsKeys.IsToolkitUpdatePostponed) == true;
        }

        private void LoadTemperatureAppSettings()
        {
            // load saved app settings
            var retrievedTempUnit = _saveLoadAppSettingsUseCase.LoadSetting<TemperatureUnit>(AppSettingsKeys.TemperatureUnit);
            // Null means nothing was saved, and the property keeps its default value.
            if (retrievedTempUnit != null)
            {
                SelectedTemperatureUnit = (TemperatureUnit)retrievedTempUnit;
            }
        }

        private void LoadThemeAppSettings()
        {
            // load saved app settings
            var retrievedThemeSetting = _saveLoadAppSettingsUseCase.LoadSetting<ThemeSetting>(AppSettingsKeys.ThemeMode);

            if (retrievedThemeSetting != null)
            {
                SelectedThemeSetting = (ThemeSetting)retrievedThemeSetting;
            }
        }

        public async Task SetVisualStatusAsync()
        {
            // Starts as Unknown so the error log still shows a status if the failure happens
            // before the check returns.
            var status = ToolkitUpdateStatus.Unknown;

            try
            {
                _logger.Info("MainViewModel setting visual status:");

                // new Version throws on a string it can't parse, such as one with no dot. That
                // failure, like any failure of the check, lands in the catch and leaves
                // VisualStatus unchanged.
                var osVersion = new Version(SystemContainerViewModel.SystemInfoViewModel.OsVersion);
                _toolkitUpdateEntity = await _checkForToolkitUpdateUseCase.CheckForUpdateAsync(osVersion);
                status = _toolkitUpdateEntity.UpdateStatus;

                // Several update statuses collapse onto one visual state. Unknown, and any value
                // not listed, leave the previous VisualStatus in place, so an inconclusive check
                // does not overwrite an earlier result.
                switch (status)
                {
                    case ToolkitUpdateStatus.ManualReinstall:
                        VisualStatus = MainViewModelVisualStatus.ManualUpdateRequired;
                        break;
                    case ToolkitUpdateStatus.Available:
                    // Another publisher's package: the same dialog, whose install takes the reinstall path.
                    case ToolkitUpdateStatus.AvailableWithReinstall:
                    case ToolkitUpdateStatus.Required:
                        VisualStatus = MainViewModelVisualStatus.RecommendedUpdateAvailable;
                        break;
                    case ToolkitUpdateStatus.NoUpdates:
                        VisualStatus = MainViewModelVisualStatus.UpToDate;
                        break;
                    case ToolkitUpdateStatus.Unknown:
                    default:
                        break;
                }

                _logger.Info($"MainViewModel got visual status:{VisualStatus}");
            }
            catch (Exception ex)
            {
                _logger.Error(ex,$"Error occurred while checking for toolkit update: status {status}");
            }
        }

        /// <summary>
        /// Runs in order: the rescan completes, listeners are notified, and then the method polls
        /// every _waitInterval milliseconds. It returns only when all four containers read as not
        /// updating at the same check; if none has started updating, it returns after the first
        /// check.
        /// </summary>
        public async Task RescanAsync()
        {
            await _rescanUseCase.RescanAsync();
            EventNotifier.RaiseRescanEvent();
            while (IsUpdateInProgress())
            {
                await Task.Delay(_waitInterval);
            }
        }

        public async Task UpdateToolkitAsync()
        {
            // Clears the postponed flag, and saves that, before installing, so a postponed state
            // does not outlive a chosen update.
            IsToolkitUpdatePostponed = false;
            // Uses the entity from the last successful SetVisualStatusAsync; if no check has
            // succeeded yet, it passes null.
            await _performToolkitUpdateUseCase.InstallToolkitUpdateAsync(_toolkitUpdateEntity);
        }

        /// <summary>
        /// True while any one of the four containers reports that it is still updating.
        /// </summary>
        private bool IsUpdateInProgress()
        {
            return DiskContainerViewModel.IsUpdating
                   || SystemContainerViewModel.IsUpdating
                   || AboutInformationViewModel.IsUpdating
                   || RaidContainerVm.IsUpdating;
        }
    }
}
