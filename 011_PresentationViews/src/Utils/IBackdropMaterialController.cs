using Microsoft.UI.Xaml;

namespace Presentation.Views.Utils
{
    /// <summary>
    /// Gives a window its backdrop material.
    /// </summary>
    public interface IBackdropMaterialController
    {
        /// <summary>
        /// Sets the Mica backdrop on the window; false where the system does not support Mica.
        /// </summary>
        bool TrySetMicaMaterial(Window window);
    }
}
