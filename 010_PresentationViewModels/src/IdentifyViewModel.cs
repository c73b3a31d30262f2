/*
 * Loads the NVMe identify data for one device number once, at construction. It splits the returned
 * entities into controller and namespace lists of item view models built by the injected factory,
 * and those lists seed the two observable collections the view binds to. Typing into InputText
 * filters whichever collection matches SelectedIdentifyType, hiding items and bits whose
 * descriptions lack the text and setting AllHidden when nothing is left. PerformSave turns both
 * collections into two data tables and hands them to the export use case, together with an app
 * config value read at save time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Domain.Interfaces;
using Presentation.Interfaces;
using Domain.DataInterfaces;

namespace Presentation.ViewModels
{
    public class IdentifyViewModel : NotifyPropertyChanged, IIdentifyViewModel
    {
        #region Data members
        private IExportDataUseCase _exportDataUseCase;
        private IShowIdentifyUseCase _showIdentifyUseCase;
        /// <summary>
        /// Device whose identify data GetData requests; fixed for the life of the view model.
        /// </summary>
        private uint _deviceNumber;
        private string _selectedIdentifyType;
        private string _inputText;
        private bool _allHidden;
        /// <summary>
        /// Staging lists filled by GetData and copied into the observable collections by the
        /// constructor; nothing here changes them afterwards.
        /// </summary>
        private List<IIdentifyItemViewModel> _controllerItems;
        private List<IIdentifyItemViewModel> _namespaceItems;
        private IResourceFetcher _resourceFetcher;
        private Func<IIdentifyItemEntity, IIdentifyItemViewModel> _IdentifyItemVMCreator;
        private IAppConfigProvider _appConfigProvider;
        #endregion

        #region Properties
        public string InputText
        {
            get => _inputText;
            // Filtering runs before the field is stored, against the list that matches the current
            // type. A type that matches neither list stores the text without filtering. Setting
            // the same text again does nothing, so the filter is not re-run.
            set
            {
                if (value != _inputText)
                {
                    if (SelectedIdentifyType == _resourceFetcher.Fetch(ResourceKeys.DiskNVME))
                    {
                        FilterListValues(value, DiskOrControllerItems);
                    }
                    else
                    {
                        if (SelectedIdentifyType == _resourceFetcher.Fetch(ResourceKeys.NamespaceNVME))
                        {
                            FilterListValues(value, NamespaceItems);
                        }
                    }
                    _inputText = value;
                    OnPropertyChanged(nameof(InputText));
                }
            }
        }

        /// <summary>
        /// True when a non-empty filter leaves no item visible; reset to false whenever the filter
        /// is cleared or MakeAllVisible runs.
        /// </summary>
        public bool AllHidden
        {
            get => _allHidden;
            set
            {
                if (value != _allHidden)
                {
                    _allHidden = value;
                    OnPropertyChanged(nameof(AllHidden));
                }
            }
        }
        #endregion

        #region Identify Viewers
        public ObservableCollection<IIdentifyItemViewModel> DiskOrControllerItems { get; private set; }

        public ObservableCollection<IIdentifyItemViewModel> NamespaceItems { get; private set; }
        #endregion

        #region Context Changes
        public List<string> PossibleIdentifyTypes { get; }

        public string SelectedIdentifyType
        {
            get => _selectedIdentifyType;
            set
            {
                if (value != _selectedIdentifyType)
                {
                    // Clearing the text while the old type is still selected sends an empty string
                    // through FilterListValues, which shows every item of the old list again
                    // before the switch. If the text is already empty, this is a no-op and no
                    // reset happens.
                    InputText = string.Empty;
                    _selectedIdentifyType = value;
                    OnPropertyChanged(nameof(SelectedIdentifyType));
                }
            }
        }

        #endregion
        public IdentifyViewModel(IShowIdentifyUseCase showIdentifyUseCase, IExportDataUseCase exportDataUseCase, uint deviceNumber, IResourceFetcher resourceFetcher, IAppConfigProvider appConfigProvider, Func<IIdentifyItemEntity, IIdentifyItemViewModel> identifyItemVMCreator)
        {
            ArgumentNullException.ThrowIfNull(showIdentifyUseCase);
            ArgumentNullException.ThrowIfNull(exportDataUseCase);
            ArgumentNullException.ThrowIfNull(resourceFetcher);
            ArgumentNullException.ThrowIfNull(appConfigProvider);
            ArgumentNullException.ThrowIfNull(identifyItemVMCreator);

            _showIdentifyUseCase = showIdentifyUseCase;
            _exportDataUseCase = exportDataUseCase;
            _deviceNumber = deviceNumber;
            _controllerItems = new List<IIdentifyItemViewModel>();
            _namespaceItems = new List<IIdentifyItemViewModel>();
            _resourceFetcher = resourceFetcher;
            _IdentifyItemVMCreator = identifyItemVMCreator;
            PossibleIdentifyTypes = new List<string>
            {
                resourceFetcher.Fetch(ResourceKeys.DiskNVME),
                resourceFetcher.Fetch(ResourceKeys.NamespaceNVME)
            };

            // Set on the field rather than the property, so no filter or notification runs before
            // the lists exist.
            _selectedIdentifyType = resourceFetcher.Fetch(ResourceKeys.DiskNVME);

            _appConfigProvider = appConfigProvider;

            // GetData must run before the collections are built, because they are created from the
            // staging lists' contents at this point.
            GetData();

            DiskOrControllerItems = new ObservableCollection<IIdentifyItemViewModel>(_controllerItems);
            NamespaceItems = new ObservableCollection<IIdentifyItemViewModel>(_namespaceItems);
        }

        public void PerformSave(string path)
        {
            var tableCollections = GetTables();
            // The export receives the target path, the config value looked up now, and both
            // tables.
            _exportDataUseCase.PerformSave(path, _appConfigProvider.GetAppConfigValue(AppConfigKeys.LanberoLogo), tableCollections);
        }

        private DataTableCollection GetTables()
        {
            using (var dataSet = new DataSet())
            {

                // Table names are fixed, and the controller table is added before the namespace
                // table. Each is built from a snapshot of all current items, visible or not.
                PrepareDataTable(DiskOrControllerItems.ToList(), "Identify Controller", dataSet);
                PrepareDataTable(NamespaceItems.ToList(), "Identify Namespace", dataSet);

                return dataSet.Tables;
            }
        }
        /// <summary>
        /// Adds a table named by name, with columns Id, Description and Value, to dataSet. Each
        /// item yields a word row, one row per bit, then a row with no values. An item with Words 5
        /// and two bits gives four rows: "Word 5", "Bit …", "Bit …", and the blank row. Visibility
        /// is not checked, so filtered-out entries are exported too.
        /// </summary>
        private void PrepareDataTable(IList<IIdentifyItemViewModel> input, string name, DataSet dataSet)
        {
            const int columnCount = 3;

            var table = dataSet.Tables.Add(name);

            table.Columns.Add("Id");
            table.Columns.Add("Description");
            table.Columns.Add("Value");

            foreach (var item in input)
            {
                object?[] wordRow = new object[columnCount];
                wordRow[0] = "Word " + item.Words;
                wordRow[1] = item.Description;
                wordRow[2] = item.Value;

                table.Rows.Add(wordRow);
                foreach (var bit in item.Bits)
                {
                    object?[] bitRow = new object[columnCount];

                    bitRow[0] = "Bit " + bit.Bits;
                    bitRow[1] = bit.Description;
                    bitRow[2] = bit.Value;

                    table.Rows.Add(bitRow);
                }

                // An empty values array adds a row whose cells are left unset, giving a blank line
                // between items.
                table.Rows.Add([]);
            }
        }

        /// <summary>
        /// Matching is a case-insensitive substring test under the current culture. A bit is
        /// visible only if its own description matches, while its item is visible if either its
        /// description or any of its bits matches. For text "temp", an item whose description lacks
        /// it but that has one bit described as "Temperature limit" stays visible, with only that
        /// bit shown.
        /// </summary>
        private void FilterListValues(string text, ObservableCollection<IIdentifyItemViewModel> list)
        {
            if (text.Length > 0)
            {
                // Starts by assuming everything is hidden, then clears the flag as soon as one
                // item ends up visible.
                AllHidden = true;
                foreach (var item in list)
                {
                    item.IsVisible = item.Description.Contains(text, StringComparison.CurrentCultureIgnoreCase);
                    foreach (var bit in item.Bits)
                    {
                        bit.IsVisible = bit.Description.Contains(text, StringComparison.CurrentCultureIgnoreCase);
                        if (bit.IsVisible)
                        {
                            // A matching bit forces its parent item visible even when the item's
                            // own description did not match.
                            item.IsVisible = true;
                        }
                    }

                    if (item.IsVisible)
                    {
                        AllHidden = false;
                    }
                }
            }
            else
            {
                // Empty text restores every item and bit in the list.
                MakeAllVisible(list);
                AllHidden = false;
            }
        }

        /// <summary>
        /// Shows every item and every bit in list and clears AllHidden.
        /// </summary>
        private void MakeAllVisible(ObservableCollection<IIdentifyItemViewModel> list)
        {
            foreach (var item in list)
            {
                item.IsVisible = true;
                item.Bits.ForEach(x => x.IsVisible = true);
            }
            AllHidden = false;
        }

        /// <summary>
        /// Rebuilds both staging lists from the use case. A null result leaves them empty, and
        /// entities of any other IdentifyType are dropped. Each kept entity is wrapped by the
        /// factory passed to the constructor.
        /// </summary>
        protected void GetData(){
            _controllerItems.Clear();
            _namespaceItems.Clear();
            var items = _showIdentifyUseCase.PopulateIdentifyDevice(_deviceNumber);
            items?.ForEach(x =>
            {
                if (x.IdentifyType == IdentifyType.DiskOrController)
                {
                    _controllerItems.Add(_IdentifyItemVMCreator(x));
                }
                else
                {
                    if (x.IdentifyType == IdentifyType.Namespace)
                    {
                        _namespaceItems.Add(_IdentifyItemVMCreator(x));
                    }
                }
            }
            );
        }

        /// <summary>
        /// Undoes any filter-driven hiding on both collections while leaving InputText and
        /// SelectedIdentifyType unchanged.
        /// </summary>
        public void MakeAllVisible()
        {
            MakeAllVisible(NamespaceItems);
            MakeAllVisible(DiskOrControllerItems);
        }
    }

}
