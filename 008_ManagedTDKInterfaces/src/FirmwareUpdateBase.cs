/*
 * Firmware update feature state: whether an update is available, the current and target firmware
 * strings, and a forced-restart flag. Subclasses raise an event through ShowRestartPrompt to ask
 * subscribers for a restart prompt.
 */
namespace ManagedTDK.Interfaces
{

    public abstract class FirmwareUpdateBase : FeatureBase
    {
        public delegate void ShowRestartPromptHandler();
        public event ShowRestartPromptHandler ShowRestartPromptEvent;

        bool firmwareAvailable = false;
        string targetFirmware;
        string targetFirmwareShort;
        string firmware;
        bool forceRestartRequired = false;
        public bool FirmwareAvailable
        {
            get { return firmwareAvailable;  }
            set { firmwareAvailable = value; }
        }
        public string TargetFirmware
        {
            get { return targetFirmware; }
            // Setting TargetFirmware also runs the TargetFirmwareShort setter, so the short form
            // follows the latest full value; setting TargetFirmwareShort alone leaves
            // TargetFirmware unchanged.
            set { targetFirmware = value; TargetFirmwareShort = value; }
        }

        public string TargetFirmwareShort
        {
            get 
            {
                return targetFirmwareShort;
            }
            // Strings longer than 10 characters are upper-cased and stripped of FIRMWARE=, then
            // cut before BOOTLOADER= when that key sits past index 5. Example: "firmware=ABC123
            // bootloader=XYZ" becomes "ABC123 BOOTLOADER=XYZ"; the key is at 7, so the result is
            // "ABC123". Shorter strings are kept as given. value must not be null, since Length is
            // read first.
            set
            {
                if (value.Length > 10)
                {
                    value = value.ToUpper().Replace("FIRMWARE=", "");
                    var bootloaderIndex = value.ToUpper().IndexOf("BOOTLOADER=");

                    if (bootloaderIndex > 5)
                    {
                        value = value.Substring(0, bootloaderIndex).Trim();

                    }

                    
                }

                targetFirmwareShort = value;
            }
        }
        public string Firmware
        {
            get { return firmware; }
            set { firmware = value; }
        }
        protected void ShowRestartPrompt()
        {
            if (ShowRestartPromptEvent != null)
            {
                // Raise the event
                ShowRestartPromptEvent();
            }

        }
        public bool ForceRestartRequired
        {
            get
            {
                return forceRestartRequired;
            }
            set
            {
                forceRestartRequired = value;
            }
        }

        

    }
}
