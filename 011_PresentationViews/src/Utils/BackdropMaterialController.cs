/*
 * Gives a window the Mica system backdrop, but only where MicaController reports support.
 * Otherwise it leaves the window unchanged and returns false.
 */
using Microsoft.UI.Composition.SystemBackdrops;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;

namespace Presentation.Views.Utils
{
    public class BackdropMaterialController : IBackdropMaterialController
    {
        public bool TrySetMicaMaterial(Window window)
        {
            if (!MicaController.IsSupported())
            {
                return false;
            }

            window.SystemBackdrop = new MicaBackdrop();
            return true;
        }
    }
}
