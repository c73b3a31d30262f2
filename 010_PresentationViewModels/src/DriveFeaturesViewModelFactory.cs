/*
 * Builds drive-features view models. The two creator delegates are checked once, when the factory
 * is constructed, and stored. Each CreateInstance call then hands the same two stored delegates to
 * a new DriveFeaturesViewModel, together with the per-drive arguments. That way every created
 * instance can make its own fast-lane container and diagnostic-scan selection view models.
 */
using System;
using System.Collections.Generic;
using Presentation.Interfaces;
using Domain.Interfaces;

namespace Presentation.ViewModels
{
    public class DriveFeaturesViewModelFactory : IDriveFeaturesViewModelFactory
    {
        private Func<IFastLaneViewModel, ICustomizeFastLaneViewModel, IFastLaneContainerViewModel> _fastLaneContainerVmFactory;
        /// <summary>
        /// Takes a uint and a map from scan type to scan view model, and returns the selection view
        /// model built from them.
        /// </summary>
        private Func<uint, IDictionary<DiagnosticScanType, IDiagnosticScanViewModel>,
                     IDiagnosticScanSelectionViewModel> _diagnosticScanSelectionVmFactory;

        public DriveFeaturesViewModelFactory(
                Func<IFastLaneViewModel, ICustomizeFastLaneViewModel,
                IFastLaneContainerViewModel> fastLaneContainerVmFactory,
                Func<uint, IDictionary<DiagnosticScanType, IDiagnosticScanViewModel>,
                IDiagnosticScanSelectionViewModel> diagnosticScanSelectionVmFactory)
        {
            // Failing here means CreateInstance can never pass a null creator on to the view
            // models it builds.
            ArgumentNullException.ThrowIfNull(fastLaneContainerVmFactory);
            ArgumentNullException.ThrowIfNull(diagnosticScanSelectionVmFactory);

            _fastLaneContainerVmFactory = fastLaneContainerVmFactory;
            _diagnosticScanSelectionVmFactory = diagnosticScanSelectionVmFactory;
        }

        public IDriveFeaturesViewModel CreateInstance(IDriveViewModel storageDeviceViewModel,
            ISmartInformationViewModel smartInformationViewModel,
            IIdentifyViewModel identifyViewModel,
            List<(FeatureName featureName, IExclusiveFeatureViewModel viewModel)> exclusiveFeatureVms)
        {
            // The drive, SMART, identify and exclusive-feature arguments are not null-checked
            // here; they go straight to the DriveFeaturesViewModel constructor.
            return new DriveFeaturesViewModel(storageDeviceViewModel, smartInformationViewModel, identifyViewModel,
                                              exclusiveFeatureVms, _fastLaneContainerVmFactory, _diagnosticScanSelectionVmFactory);
        }
    }
}
