/*
 * System tuner feature: subclasses implement scan, and tune for a single SystemTunerItem. The base
 * holds the item list and a SystemTuned flag.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ManagedTDK.Interfaces
{

    public abstract class SystemTunerBase : FeatureBase
    {
        // Properties
        #region Properties
        public abstract void scan();
        public abstract void tune(SystemTunerItem item);

        /// <summary>
        /// Starts as null, so readers must check before iterating.
        /// </summary>
        public List<SystemTunerItem> SystemTunerItems
        {
            get;
            set;
        } = null;

        bool systemTuned = false;
        public bool SystemTuned
        {
            get { return systemTuned; }
            set { systemTuned = value; }
        }
        #endregion

    }
}
