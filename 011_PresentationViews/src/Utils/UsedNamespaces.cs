// These namespaces are named by using directives in this part's code-behind (RaidInfoView,
// RaidFeaturesView, Capacity, TemperatureControl) whose files use no type from them.
// They are declared here, with nothing in them, so those directives resolve.

namespace Presentation.ViewModels.VolumeInfo
{
}

namespace Presentation.Views.ViewUtils
{
}

namespace Domain.Interfaces.Entities.FileSystem
{
}
