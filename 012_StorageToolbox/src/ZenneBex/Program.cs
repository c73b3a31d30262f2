/*
 * Entry point that checks the XAML runtime requirements, initializes COM wrappers and starts the
 * XAML application with App as its instance. Platform-compatibility warnings (CA1416) are disabled
 * for this file.
 */
#pragma warning disable CA1416
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using WinRT;

namespace ZenneBex;

public static class Program
{
    [global::System.Runtime.InteropServices.DllImport("Microsoft.ui.xaml.dll")]
    private static extern void XamlCheckProcessRequirements();

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler", "3.0.0.2402")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.STAThreadAttribute()]
    static void Main(string[] args)
    {
        XamlCheckProcessRequirements();

        ComWrappersSupport.InitializeComWrappers();
        global::Microsoft.UI.Xaml.Application.Start((p) => {
            // Installed on the UI thread before App is created, so awaits in App, such as those in
            // OnLaunched, resume on this thread's dispatcher queue.
            var context = new DispatcherQueueSynchronizationContext(DispatcherQueue.GetForCurrentThread());
            global::System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            new App();
        });
    }
}
