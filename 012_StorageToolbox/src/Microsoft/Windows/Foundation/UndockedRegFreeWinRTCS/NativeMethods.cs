using System.Runtime.InteropServices;

namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS
{
    /// <summary>
    /// The Windows App SDK runtime's load entry point, which AutoInitialize calls so the runtime DLL
    /// loads with this module (as the SDK's own undocked-registration initializer declares it).
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("Microsoft.WindowsAppRuntime.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        internal static extern int WindowsAppRuntime_EnsureIsLoaded();
    }
}
