/*
 * Close details whose defaults are the CLOSE_APP_PROMPT key, prompting turned on, and
 * WindowsError.INSTALL_USEREXIT as the return code.
 */
using SetupCore.Interfaces.SystemApi;

namespace Interfaces.ViewModels
{
    public class CloseReason
    {
        public string CloseInformationKey { get; set; } = "CLOSE_APP_PROMPT";

        public bool ShouldPromptOpened { get; set; } = true;

        public WindowsError CloseRetCode { get; set; } = WindowsError.INSTALL_USEREXIT;
    }
}
