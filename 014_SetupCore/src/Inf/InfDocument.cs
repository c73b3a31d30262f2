/*
 * Holds the values parsed from one INF file. Properties throw InfDocumentException when their
 * backing field is null, so reading content that was never supplied fails loudly instead of
 * yielding null. The constructor sets every field, and the private setters only assign. IsLoaded
 * reports whether the device ID list is present. ExtensionId alone skips the check, so null there
 * means no extension ID. The driver date is stored as a nullable so the same null check can guard
 * it.
 */
using System;
using System.Collections.Generic;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Inf;

namespace SetupCore.Inf
{
    public class InfDocument : IInfDocument
    {
        private IEnumerable<string> _deviceIds;
        private Version _driverVersion;
        private DateTime? _driverDate;
        private string _className;
        private Guid? _extensionId;
        private string _path;
        private IEnumerable<string> _driverFiles;
        private string _catFile;
        private IInfTargetOsVersion _targetOsVersion;

        public InfDocument(
            IEnumerable<string> deviceIds,
            Version driverVersion,
            DateTime driverDate,
            string className,
            Guid? extensionId,
            string path,
            IEnumerable<string> driverFiles,
            string catFile,
            IInfTargetOsVersion targetOsVersion)
        {
            // Keeps only the file-name part of the path, for example "C:\drv\a.inf" gives "a.inf".
            // A null path gives a null name here instead of the exception the Path getter would
            // throw.
            InfFileName = path.IsNotNull() ? System.IO.Path.GetFileName(path) : null;
            _deviceIds = deviceIds;
            _driverVersion = driverVersion;
            _driverDate = driverDate;
            _className = className;
            _extensionId = extensionId;
            _path = path;
            _driverFiles = driverFiles;
            _catFile = catFile;
            _targetOsVersion = targetOsVersion;
        }

        public string InfFileName { get; private set; }

        /// <summary>
        /// Only the device ID list decides this, so a document with IDs but other null fields still
        /// counts as loaded.
        /// </summary>
        public bool IsLoaded => _deviceIds.IsNotNull();

        public IEnumerable<string> DeviceIds { get => GetValue(ref _deviceIds); private set => SetValue(ref _deviceIds, value); }

        public Version DriverVersion { get => GetValue(ref _driverVersion); private set => SetValue(ref _driverVersion, value); }

        /// <summary>
        /// The .Value call cannot fail on null, because GetValue has already thrown when the date
        /// is absent.
        /// </summary>
        public DateTime DriverDate { get => GetValue(ref _driverDate).Value; private set => SetValue(ref _driverDate, value); }

        public string ClassName { get => GetValue(ref _className); private set => SetValue(ref _className, value); }

        /// <summary>
        /// This reads the field directly instead of through GetValue, because an INF without an
        /// ExtensionId entry is valid and must yield null.
        /// </summary>
        public Guid? ExtensionId { get => _extensionId; private set => SetValue(ref _extensionId, value); }

        public string Path { get => GetValue(ref _path); private set => SetValue(ref _path, value); }

        public IEnumerable<string> DriverFiles { get => GetValue(ref _driverFiles); private set => SetValue(ref _driverFiles, value); }

        public string CatFile { get => GetValue(ref _catFile); private set => SetValue(ref _catFile, value); }

        public IInfTargetOsVersion TargetOsVersion { get => GetValue(ref _targetOsVersion); private set => SetValue(ref _targetOsVersion, value); }

        /// <summary>
        /// Shared guard for every checked getter: a null backing value means the content was not
        /// loaded, and it raises the InfDocument_InvalidAccess code.
        /// </summary>
        private T GetValue<T>(ref T value)
        {
            if (value.IsNull())
            {
                throw new InfDocumentException(InternalErrorCode.InfDocument_InvalidAccess, "Content not loaded");
            }
            return value;
        }

        private void SetValue<T>(ref T dst, T source)
        {
            dst = source;
        }
    }
}
