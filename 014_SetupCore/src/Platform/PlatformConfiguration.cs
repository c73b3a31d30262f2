/*
 * Caches three platform facts derived from an INF document: the target OS version, whether any
 * device matches the INF's IDs, and how the INF's driver version compares with the installed one.
 * DetectPlatformConfiguration must run first. Until it has, CompatibleDeviceFound, InfOsVersion
 * and VersionChange throw SetupException, and so does IsOsSupported through InfOsVersion. Each
 * later call overwrites all three cached fields from the new document.
 */
using System;
using System.Linq;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Hardware;
using SetupCore.Interfaces.Inf;
using SetupCore.Interfaces.Platform;

namespace SetupCore.Platform
{
    public partial class PlatformConfiguration : IPlatformConfiguration
    {
        private readonly IHardwareChecker _hardwareChecker;
        /// <summary>
        /// Null in each of these cached fields means not yet evaluated, which is what the getters
        /// test for.
        /// </summary>
        private bool? _compatibleDeviceFound;
        private VersionChange? _baseDriverVersionChange;
        private Version _infOsVersion;

        public PlatformConfiguration(IHardwareChecker hardwareChecker)
        {
            _hardwareChecker = hardwareChecker;

            // A null hardware checker is rejected at construction, so DetectPlatformConfiguration
            // can call it without its own check.
            _hardwareChecker.ThrowOnNull(nameof(_hardwareChecker));
        }

        public bool CompatibleDeviceFound
        {
            get
            {
                if (_compatibleDeviceFound.IsNull())
                {
                    throw new SetupException(
                        InternalErrorCode.Setup_PlatformSupportNotEvaluated,
                        "Platform support not evaluated");
                }

                return _compatibleDeviceFound == true;
            }
        }

        /// <summary>
        /// Compares the running OS version with the INF's. For an INF target of 10.0.0 on an OS
        /// reporting 10.0.19041.0, major and minor are equal and build 19041 &gt; 0, so the result
        /// is true.
        /// </summary>
        public bool IsOsSupported => Environment.OSVersion.Version >= InfOsVersion;

        public Version InfOsVersion
        {
            get
            {
                if (_infOsVersion.IsNull())
                {
                    throw new SetupException(
                        InternalErrorCode.Setup_PlatformSupportNotEvaluated,
                        "Platform support not evaluated");
                }

                return _infOsVersion;
            }
        }

        public VersionChange VersionChange
        {
            get
            {
                if (_baseDriverVersionChange.IsNull())
                {
                    throw new SetupException(
                        InternalErrorCode.Setup_PlatformSupportNotEvaluated,
                        "Version change not evaluated");
                }

                return _baseDriverVersionChange.Value;
            }
        }

        public void DetectPlatformConfiguration(
            IInfDocument infDocument)
        {
            infDocument.ThrowOnNull();

            var targetOs = infDocument.TargetOsVersion;
            // Missing target OS parts become 0. A target with major 10 and no minor or build
            // becomes 10.0.0, with no revision.
            _infOsVersion = new Version(
                targetOs.MajorVersion ?? default,
                targetOs.MinorVersion ?? default,
                targetOs.BuildNumber ?? default);

            // The OS version is stored before this call. If matching throws, InfOsVersion already
            // reflects the new document while the other two fields keep their earlier values.
            var matchedDevices = _hardwareChecker.GetMatchedDevices(infDocument.DeviceIds);
            _compatibleDeviceFound = matchedDevices.Any();

            // Only the first matched device decides the version change, and any others are
            // ignored. If no device matches, the result is Clean.
            var device = matchedDevices.FirstOrDefault();
            if (device.IsNotNull())
            {
                _baseDriverVersionChange = CompareDeviceAndInfVersions(infDocument, device);
            }
            else
            {
                _baseDriverVersionChange = VersionChange.Clean;
            }
        }

        /// <summary>
        /// Versions are compared only when the device has an Intel driver. For example, an INF at
        /// 27.20.100.8280 over an installed 26.20.100.7158 is an Upgrade. Equal versions, non-Intel
        /// drivers and devices with no driver all give Unknown.
        /// </summary>
        private VersionChange CompareDeviceAndInfVersions(
            IInfDocument infDocument,
            IDevice device)
        {
            if (device.IsNotNull() && device.HasDriver && device.Driver.IsIntel)
            {
                // Version comparison goes component by component: major, then minor, build and
                // revision.
                if (infDocument.DriverVersion < device.Driver.Version)
                {
                    return VersionChange.Downgrade;
                }
                else if (infDocument.DriverVersion > device.Driver.Version)
                {
                    return VersionChange.Upgrade;
                }
                else
                {
                    return VersionChange.Unknown;
                }
            }
            else if (device.IsNotNull())
            {
                return VersionChange.Unknown;
            }
            else
            {
                return VersionChange.Clean;
            }
        }
    }
}
