/*
 * Drives the configuration page of a multi-page RAID creation flow. The shared IRaidCreationData
 * carries member selection, stripe size and volume name between pages, and this view model reads
 * and writes it in place. The constructor rebuilds the selected member view models, fills the
 * stripe size choices with display strings, and supplies a default volume name when none is set.
 * Each name change is validated through the operation use case and mapped onto
 * RaidConfigurationVisualStatus. Next and Back build the neighbouring page with the same creation
 * data and switch the context to it.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using Presentation.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace Presentation.ViewModels
{
    public class RaidConfigurationViewModel : NotifyPropertyChanged, IRaidConfigurationViewModel
    {
        private IRaidCreationData _creationData;
        private IRaidPageableFactory _pageableFactory;
        private IContextSwitcher _pageContextSwitcher;
        private IResourceFetcher _resourceFetcher;
        private IRaidMemberViewModelProvider _raidMemberVmProvider;
        private IRaidOperationUseCase _raidOperationUseCase;
        /// <summary>
        /// Display strings for the five stripe sizes, looked up by enum member name;
        /// SelectedStripSize parses its value back out of one of these.
        /// </summary>
        private List<string> _raidStripeSizes;
        private string _selectedStripSize = string.Empty;
       private bool _isNameDuplicated;
        private RaidConfigurationVisualStatus _raidConfigurationVisualStatus;

        public List<ISelectableRaidMemberViewModel> Members { get; private set; } = new List<ISelectableRaidMemberViewModel>();
        public RaidConfigurationViewModel(IRaidOperationUseCase raidOperationUseCase, IRaidCreationData creationData, IContextSwitcher contextSwitcher, IRaidPageableFactory pageableFactory, IResourceFetcher resourceFetcher, IRaidMemberViewModelProvider raidMemberVmProvider)
        {
            _creationData = creationData;
            _pageableFactory = pageableFactory;
            _pageContextSwitcher = contextSwitcher;
            _resourceFetcher = resourceFetcher;
            _raidMemberVmProvider = raidMemberVmProvider;
            _raidOperationUseCase = raidOperationUseCase;

            _raidStripeSizes =
            [
                _resourceFetcher.Fetch(RaidStripSize.Size4kB.ToString()),
                _resourceFetcher.Fetch(RaidStripSize.Size8kB.ToString()),
                _resourceFetcher.Fetch(RaidStripSize.Size16kB.ToString()),
                _resourceFetcher.Fetch(RaidStripSize.Size32kB.ToString()),
                _resourceFetcher.Fetch(RaidStripSize.Size64kB.ToString())
            ];

            // Keeps only the provider's view models whose DriveId was selected earlier, and marks
            // each one selected and available. With no selection, Members stays empty.
            if (_creationData.SelectedMembers != null)
            {
                Members = _raidMemberVmProvider.GetRaidMemberViewModels()
                    .Where(x => _creationData.SelectedMembers.Contains(x.DriveId)).ToList();
                Members.ForEach(x => x.IsSelected = true);
                Members.ForEach(x => x.IsAvailable = true);
            }

            // Goes through the setter so the display string is parsed and written back to the
            // creation data.
            SelectedStripSize = _resourceFetcher.Fetch(_creationData.SelectedStripSize.ToString());
            // Fills a name only when none is stored, so a name typed earlier survives moving Back
            // and Next.
            _creationData.RaidName ??= _raidOperationUseCase.GetDefaultRaidName(_resourceFetcher.Fetch(ResourceKeys.DefaultRaidName));
            UpdateVisualStatus();
        }

        public string VolumeName
        {
            get => _creationData.RaidName ?? string.Empty;
            set
            {
                // Stores the name even when it is invalid; validation only sets the visual status.
                _creationData.RaidName = value;
                UpdateVisualStatus();
                OnPropertyChanged(nameof(VolumeName));
            }
        }

        public RaidConfigurationVisualStatus RaidConfigurationVisualStatus
        {
            get => _raidConfigurationVisualStatus;
            set
            {
                _raidConfigurationVisualStatus = value;
                // An empty property name, by the INotifyPropertyChanged convention, tells bindings
                // that every property may have changed.
                OnPropertyChanged(string.Empty);
            }
        }

        public string SelectedStripSize
        {
            get => _selectedStripSize;
            set
            {
                _selectedStripSize = value;
                // Takes the first run of digits in the display string: a string such as "16 kB"
                // gives 16, which is cast to the RaidStripSize member with that numeric value. A
                // string with no digits gives an empty match, and int.Parse then throws
                // FormatException.
                var stripSizeNumeric = int.Parse(Regex.Match(_selectedStripSize, @"\d+").Value);
                _creationData.SelectedStripSize = (RaidStripSize)stripSizeNumeric;
                OnPropertyChanged(nameof(SelectedStripSize));
            }
        }

        public double VolumeMaxSize
        {
            get
            {
                // Returns 0 when no members are selected or no maximum size has been computed.
                if (_creationData.SelectedMembers != null)
                {
                    if (_creationData.VolumeMaxSize != null)
                    {
                        return (double)_creationData.VolumeMaxSize;
                    }
                }

                return 0;
            }
        }

        public List<string> RaidStripeSizes
        {
            get => _raidStripeSizes;
        }

        #region Next and Back commands

        public ICommand NextCommand
        {
            get
            {
                // Each read creates a new command bound to the page navigation method.
                return new RelayCommand(NextAsync, null);
            }
        }

        public ICommand BackCommand
        {
            get
            {
                return new RelayCommand(BackAsync, null);
            }
        }

        #endregion

        /// <summary>
        /// Creates the migration page with the shared creation data, starts CreateRaidAsync on it,
        /// then switches to that page.
        /// </summary>
        private void NextAsync()
        {
            var viewModel = _pageableFactory.Create<RaidMigrationViewModel>(_raidOperationUseCase, _creationData, _pageContextSwitcher);
            viewModel.CreateRaidAsync();

            _pageContextSwitcher.SwitchContext(viewModel);
        }

        /// <summary>
        /// Returns to member selection; because the same creation data is passed, earlier choices
        /// are kept.
        /// </summary>
        private void BackAsync()
        {
            var viewModel = _pageableFactory.Create<RaidMembersSelectionViewModel>(_raidOperationUseCase,
                _creationData,
                _pageContextSwitcher);

            _pageContextSwitcher.SwitchContext(viewModel);
        }

        /// <summary>
        /// Any status other than the three handled leaves the previous visual status in place.
        /// </summary>
        private void UpdateVisualStatus()
        {
            var status = _raidOperationUseCase.ValidateRaidName(VolumeName);

            switch (status)
            {
                case RaidRenameStatus.NameValid:
                    RaidConfigurationVisualStatus = RaidConfigurationVisualStatus.Ok;
                    break;
                case RaidRenameStatus.InvalidName:
                    RaidConfigurationVisualStatus = RaidConfigurationVisualStatus.InvalidCharacters;
                    break;
                case RaidRenameStatus.NameAlreadyExists:
                    RaidConfigurationVisualStatus = RaidConfigurationVisualStatus.Duplicate;
                    break;
                default:
                    break;
            }
        }
    }
}
