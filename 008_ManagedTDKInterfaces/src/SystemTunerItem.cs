/*
 * Plain record for one tuner entry, the type passed to SystemTunerBase.tune: seven fields behind
 * get/set properties, all strings except the Optimized flag.
 */
using System.Diagnostics.CodeAnalysis;
namespace ManagedTDK.Interfaces
{
    /// <summary>
    /// There is no constructor or validation: strings start as null and Optimized as false, and any
    /// string is accepted, including for Color and TuneButton.
    /// </summary>
    public class SystemTunerItem
    {
        private string tunerName;
        private string setting;
        private string status;
        private string action;
        private string color;
        private bool optimized;
        private string tuneButton;
        public string TunerName
        {
            get { return tunerName; }
            set { tunerName = value;  }
        }
        public string Setting
        {
            get { return setting; }
            set { setting = value; }
        }
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        public string Action
        {
            get { return action; }
            set { action = value; }
        }
        public string Color
        {
            get { return color;}
            set { color = value; }
        }
        public bool Optimized
        {
            get { return optimized; }
            set { optimized = value; }
        }
        public string TuneButton
        {
            get { return tuneButton; }
            set { tuneButton = value; }
        }
    
    }
}
