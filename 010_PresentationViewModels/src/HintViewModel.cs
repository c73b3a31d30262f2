/*
 * Turns a file or folder entry into display strings: a name, an extension label and a readable
 * size, with a localized lowercase "unknown" text where data is missing. All values are read from
 * the entity once, in the constructor. Only the size can change later, through
 * CalculateFolderSize. That method asks the directory wrapper for the size, logs any failure and
 * then rebuilds the Size text. A null size is shown as the calculating text, and a negative size
 * is shown as unknown.
 */
using System.Globalization;
using Domain.Interfaces;
using Domain.Utils;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class HintViewModel : NotifyPropertyChanged, IHintViewModel
    {
        private IHintEntity _hintEntity;
        private IResourceFetcher _resourceFetcher;
        private IDirectoryInfoWrapper _directoryInfoWrapper;
        private ILogger _logger;
        /// <summary>
        /// Null means not yet known and is shown as the calculating text. A negative value means
        /// unknown.
        /// </summary>
        private long? _size;
        private string _displaySize;
        private string _path;
        private string _name;
        private string _extension;
        private bool _isFolder;
        private bool _isSelected;
        private bool _isCalculatingSize;

        public HintViewModel(
            IHintEntity hintEntity,
            IResourceFetcher resourceFetcher,
            IDirectoryInfoWrapper directoryInfoWrapper,
            ILogger logger)
        {
            ArgumentNullException.ThrowIfNull(hintEntity);
            ArgumentNullException.ThrowIfNull(resourceFetcher);
            ArgumentNullException.ThrowIfNull(directoryInfoWrapper);
            ArgumentNullException.ThrowIfNull(logger);

            _hintEntity = hintEntity;
            _resourceFetcher = resourceFetcher;
            _directoryInfoWrapper = directoryInfoWrapper;

            // Has to be set before GetDisplaySize runs below, because that method reads _size.
            _size = hintEntity.Size;
            _logger = logger;

            _displaySize = GetDisplaySize();
            _path = _hintEntity.Path;
            _isFolder = _hintEntity.IsFolder;
            // A null or empty name falls back to the lowercase unknown text.
            _name = string.IsNullOrEmpty(_hintEntity.Name)
                ? _resourceFetcher.Fetch(ResourceKeys.Unknown).ToLowerInvariant()
                : _hintEntity.Name;
            _extension = GetDisplayExt();
        }

        public string Size
        {
            get
            {
                return _displaySize;
            }

            private set
            {
                if (_displaySize != value)
                {
                    _displaySize = value;
                    OnPropertyChanged(nameof(Size));
                }
            }
        }

        public string Path
        {
            get
            {
                return _path;
            }

            private set
            {
                _path = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            private set
            {
                _name = value;
            }
        }

        public bool IsFolder
        {
            get
            {
                return _isFolder;
            }

            private set
            {
                _isFolder = value;
            }
        }

        public string Extension
        {
            get
            {
                return _extension;
            }

            private set
            {
                _extension = value;
            }
        }

        /// <summary>
        /// The only public setter. It notifies only when the value actually changes.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
        }

        public bool IsCalculatingSize
        {
            get
            {
                return _isCalculatingSize;
            }

            private set
            {
                if (_isCalculatingSize != value)
                {
                    _isCalculatingSize = value;
                    OnPropertyChanged(nameof(IsCalculatingSize));
                }
            }
        }

        public async Task CalculateFolderSize()
        {
            // Set before the await, so bindings see the busy state for the whole calculation.
            IsCalculatingSize = true;
            try
            {
                _size = await _directoryInfoWrapper.GetDirectorySize();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. _size keeps its previous value, and
                // the text is rebuilt from that value below.
                _logger.Error(ex, $"Exception thrown while calculating dir size for: {Path}");
            }

            // Reached on both the success path and the failure path, so the busy flag is always
            // cleared.
            IsCalculatingSize = false;
            Size = GetDisplaySize();
        }

        private string GetDisplayExt()
        {
            // A folder gets the folder title text whatever its extension is.
            if (_hintEntity.IsFolder)
            {
                return _resourceFetcher.Fetch(ResourceKeys.SelectFolderTitle);
            }
            else if (string.IsNullOrEmpty(_hintEntity.Extenstion))
            {
                return _resourceFetcher.Fetch(ResourceKeys.Unknown).ToLowerInvariant();
            }
            else
            {
                return _hintEntity.Extenstion;
            }
        }

        private string GetDisplaySize()
        {
            // With a null _size, this lifted comparison is false, so null falls through to the
            // next branch.
            if (_size < 0)
            {
                return _resourceFetcher.Fetch(ResourceKeys.Unknown).ToLowerInvariant();
            }
            else if (_size == null)
            {
                // Falls back to an empty string if the fetcher returns null.
                return _resourceFetcher.Fetch(ResourceKeys.Calculating) ?? string.Empty;
            }
            else
            {
                // Reached only for non-null, non-negative values, so the cast keeps the number.
                ulong size = (ulong)_size;
                // The thresholds are 1024, 1024 squared and 1024 cubed. For example, 2048 is not
                // below 1024 but is below 1048576, so it goes to the kilobytes branch. Numbers are
                // formatted with at most two decimals in the invariant culture, so the decimal
                // separator is always a dot.
                if (size < 1024)
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0:0.##} " + _resourceFetcher.Fetch(ResourceKeys.Bytes), size);
                }
                else if (size < 1048576)
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0:0.##} " + _resourceFetcher.Fetch(ResourceKeys.Kilobytes), size.BytesToKb());
                }
                else if (size < 1073741824)
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0:0.##} " + _resourceFetcher.Fetch(ResourceKeys.Megabytes), size.BytesToMb());
                }
                else
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0:0.##} " + _resourceFetcher.Fetch(ResourceKeys.Gigabytes), size.BytesToGb());
                }
            }
        }
    }
}
