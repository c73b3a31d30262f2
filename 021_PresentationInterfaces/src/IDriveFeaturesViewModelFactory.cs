/*
 * Builds a drive's feature page from its drive, SMART and identify view models plus the exclusive
 * feature view models, each tagged with its FeatureName.
 */
using System.Collections.Generic;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IDriveFeaturesViewModelFactory
    {
        IDriveFeaturesViewModel CreateInstance(IDriveViewModel storageDeviceViewModel, ISmartInformationViewModel smartInformationViewModel, IIdentifyViewModel identifyViewModel, List<(FeatureName featureName, IExclusiveFeatureViewModel viewModel)> exclusiveFeatureVms);
    }
}
