/*
 * A module initializer calls WindowsAppRuntime_EnsureIsLoaded once, before any other code in this
 * assembly runs.
 */
using System.Runtime.CompilerServices;

namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS
{
    internal class AutoInitialize
    {
        [ModuleInitializer]
        internal static void AccessWindowsAppSDK()
        {
            NativeMethods.WindowsAppRuntime_EnsureIsLoaded();
        }
    }
}
