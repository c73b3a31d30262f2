using System.Runtime.InteropServices;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Windows.Graphics;
using WinRT.Interop;

namespace Presentation.Views
{
    /// <summary>
    /// A window that sizes itself in device-independent pixels on the screen it opens on, centres
    /// itself in that screen's work area and can stop the user from resizing it.
    /// </summary>
    public class ConfigurableWindow : Window
    {
        private const double DefaultDpi = 96.0;

        [DllImport("user32.dll")]
        private static extern uint GetDpiForWindow(nint hwnd);

        /// <summary>
        /// Physical pixels per device-independent pixel for this window (1.0 at 96 DPI).
        /// </summary>
        public double DpiScale => GetDpiForWindow(WindowNative.GetWindowHandle(this)) / DefaultDpi;

        public int ScreenWidth => DisplayArea.OuterBounds.Width;
        public int ScreenHeight => DisplayArea.OuterBounds.Height;
        public int WorkAreaWidth => DisplayArea.WorkArea.Width;
        public int WorkAreaHeight => DisplayArea.WorkArea.Height;

        private DisplayArea DisplayArea => DisplayArea.GetFromWindowId(AppWindow.Id, DisplayAreaFallback.Nearest);

        /// <summary>
        /// Sets the window's outer size, given in device-independent pixels.
        /// </summary>
        public void Resize(int width, int height)
        {
            double scale = DpiScale;
            AppWindow.Resize(new SizeInt32((int)(width * scale), (int)(height * scale)));
        }

        /// <summary>
        /// Places the window in the middle of its screen's work area.
        /// </summary>
        public void MoveToCenter()
        {
            RectInt32 workArea = DisplayArea.WorkArea;
            SizeInt32 size = AppWindow.Size;
            AppWindow.Move(new PointInt32(
                workArea.X + (workArea.Width - size.Width) / 2,
                workArea.Y + (workArea.Height - size.Height) / 2));
        }

        /// <summary>
        /// Stops the user from resizing or maximizing the window.
        /// </summary>
        public void LockUserResizing()
        {
            if (AppWindow.Presenter is OverlappedPresenter presenter)
            {
                presenter.IsResizable = false;
                presenter.IsMaximizable = false;
            }
        }
    }
}
