/*
 * Gathers host details through WMI: operating system name and version, CPU name, motherboard maker
 * and model, and computer name. doWork runs four queries in turn. Each query takes only the first
 * instance returned and copies properties through GetPropertyValue, which gives an empty string
 * for a missing or null property. With a BackgroundWorker the queries run off the caller's thread,
 * and runWorkerCompleted marks completion and raises the stopped event.
 */
using System;
using System.ComponentModel;
using System.Management;
using ManagedTDK.Interfaces;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace ManagedTDK
{
    public partial class SystemInformation : SystemInformationBase
    {
        private bool isDisposed = false;
        private BackgroundWorker worker;

        /// <summary>
        /// Passing false leaves worker null, so this constructor attaches doWork and
        /// runWorkerCompleted to nothing.
        /// </summary>
        public SystemInformation([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool createBackgroundWorker)
        {
            this.IsCanceled = false;
            this.IsComplete = false;
            this.IsRunning = false;

            this.worker = null;

            if (createBackgroundWorker)
            {
                this.worker = new BackgroundWorker();
                this.worker.DoWork += new DoWorkEventHandler(this.doWork);
                this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.runWorkerCompleted);
            }
        }

        public override void cancel()
        {
        }

        #region Private Methods

        private void doWork(object sender, DoWorkEventArgs e)
        {
            // The queries run in this order. If one throws, the later ones do not run.
            this.GetOperatingSystem();
            this.GetCPU();
            this.GetMotherboardInfo();
            this.GetComputerName();
        }

        private void runWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.IsRunning = false;
            this.IsComplete = true;
            this.OnStopped();
        }

        private void GetOperatingSystem()
        {
            // A SelectQuery with only a class name selects every instance; only the first is read.
            ManagementObjectCollection.ManagementObjectEnumerator enumerator = new ManagementObjectSearcher(new SelectQuery("Win32_OperatingSystem")).Get().GetEnumerator();
            if (enumerator.MoveNext())
            {
                this.OperatingSystemName = this.GetPropertyValue(enumerator.Current.Properties, "Name");
                // Keeps only the text before the first '|', so "A|B|C" becomes "A". The
                // empty-string check skips the cut when the property was missing or null.
                if (this.OperatingSystemName != "")
                    this.OperatingSystemName = this.OperatingSystemName.Substring(0, this.OperatingSystemName.IndexOf('|'));
                this.OperatingSystemVersion = this.GetPropertyValue(enumerator.Current.Properties, "Version");
            }
        }

        private void GetCPU()
        {
            ManagementObjectCollection.ManagementObjectEnumerator enumerator = new ManagementObjectSearcher(new SelectQuery("Win32_Processor")).Get().GetEnumerator();
            if (enumerator.MoveNext())
            {
                this.CpuName = this.GetPropertyValue(enumerator.Current.Properties, "Name");
            }
        }

        private void GetMotherboardInfo()
        {
            ManagementObjectCollection.ManagementObjectEnumerator enumerator = new ManagementObjectSearcher(new SelectQuery("Win32_BaseBoard")).Get().GetEnumerator();
            if (enumerator.MoveNext())
            {
                this.MotherboardManufacturer = this.GetPropertyValue(enumerator.Current.Properties, "Manufacturer");
                this.MotherboardModel = this.GetPropertyValue(enumerator.Current.Properties, "Product");
            }
        }

        private void GetComputerName()
        {
            ManagementObjectCollection.ManagementObjectEnumerator enumerator = new ManagementObjectSearcher(new SelectQuery("Win32_ComputerSystem")).Get().GetEnumerator();
            if (enumerator.MoveNext())
            {
                this.ComputerName = this.GetPropertyValue(enumerator.Current.Properties, "Name");
            }
        }

        /// <summary>
        /// Linear, case-insensitive scan, so "name" matches "Name". The first property with that
        /// name and a non-null value wins.
        /// </summary>
        private string GetPropertyValue(PropertyDataCollection data, string propertyName)
        {
            // The empty string is the result for a missing property, a null value or an empty
            // collection.
            string value = "";
            PropertyDataCollection.PropertyDataEnumerator enumerator = data.GetEnumerator();
            // The do-while after a first MoveNext visits every property once and does nothing for
            // an empty collection.
            if (enumerator.MoveNext())
            {
                do
                {
                    if (enumerator.Current.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase) && enumerator.Current.Value != null)
                    {
                        value = enumerator.Current.Value.ToString();
                        break;
                    }
                }
                while (enumerator.MoveNext());
            }
            return value;
        }
        #endregion
    }
}
