/*
 * Reads Windows settings through native config objects, all created for the first Device in the
 * list, and turns each setting into a display item. The constructor creates those objects and the
 * worker. doWork, run by the worker, fills SystemTunerItems and SystemTuned. tune optimizes one
 * setting, then reads every setting again and copies the fresh values into the caller's item.
 * onFinalize destroys the native objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// Checks the Windows settings that matter for solid state drives (scheduled defragmentation,
    /// Superfetch, ReadyBoost and, with RAID devices, the RAID driver's write cache) and changes
    /// one to its optimal value on tune.
    /// </summary>
    public partial class SystemTuner
    {
        /// <summary>
        /// These names are both the displayed tuner names and the keys tune switches on, so an
        /// item's TunerName must match one of them exactly.
        /// </summary>
        private const string defragName = "Disk Defragmenter";
        private const string superfetchName = "Superfetch";
        private const string readyBoostName = "ReadyBoost";
        private const string rstCacheName = "RAID Write Cache";

        /// <summary>execute runs on a background worker, which every tuner has.</summary>
        public unsafe SystemTuner(List<IDevice> devices, [MarshalAs(UnmanagedType.U1)] bool isPortable)
        {
            // A null list becomes an empty one, so OfType and Any below never see null; with no
            // devices, no RAID item is listed.
            this.devices = devices ?? new List<IDevice>();
            this.isPortable = isPortable;
            this.IsCanceled = false;
            this.IsComplete = false;
            this.IsRunning = false;

            // Only the first entry that is a Device is used and other IDevice types are skipped;
            // with none, device is null and is passed to every Create call as it is.
            var device = this.devices.OfType<Device>().FirstOrDefault()?.getDevice();
            this.configDefrag = tdk.features.system_tuner.ConfigDefrag.Create(device);
            this.configSuperfetch = tdk.features.system_tuner.ConfigSuperFetch.Create(device);
            this.configReadyBoost = tdk.features.system_tuner.ConfigReadyBoost.Create(device);
            this.configRSTCache = tdk.features.system_tuner.ConfigRSTCache.Create(device);

            this.worker = new BackgroundWorker();
            this.worker.DoWork += new DoWorkEventHandler(this.doWork);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.runWorkerCompleted);
        }

        ~SystemTuner()
        {
            Dispose(false);
        }

        public override unsafe void tune(SystemTunerItem item)
        {
            // Each Optimize writes its result into the status passed to it; an unknown name makes
            // an InvalidParameter status instead and changes no setting.
            var status = new Status();
            switch (item.TunerName)
            {
                case defragName: configDefrag->Optimize(status.getStatus()); break;
                case superfetchName: configSuperfetch->Optimize(status.getStatus()); break;
                case readyBoostName: configReadyBoost->Optimize(status.getStatus()); break;
                case rstCacheName: configRSTCache->Optimize(status.getStatus()); break;
                default: status = new Status(tdk.core.StatusCategory.Feature, tdk.core.FeatureCode.InvalidParameter, ""); break;
            }
            this.Status = status;
            // After a successful optimize all settings are read again, and only the matching
            // item's fields are copied into the caller's object, so that object shows the new
            // state instead of a new item replacing it.
            if (status.IsSuccess)
            {
                var tuned = readItems().FirstOrDefault(i => i.TunerName == item.TunerName);
                if (tuned != null)
                {
                    item.Setting = tuned.Setting;
                    item.Status = tuned.Status;
                    item.Action = tuned.Action;
                    item.Color = tuned.Color;
                    item.Optimized = tuned.Optimized;
                    item.TuneButton = tuned.TuneButton;
                }
                // Any successful tune sets SystemTuned, while doWork computes it from all items.
                this.SystemTuned = true;
            }
        }

        private void doWork(object sender, DoWorkEventArgs e)
        {
            this.SystemTunerItems = readItems();
            // Every listed item must be optimal; for example, three items with only ReadyBoost not
            // optimal give false.
            this.SystemTuned = this.SystemTunerItems.All(i => i.Optimized);
            this.Status = new Status();
        }

        private unsafe List<SystemTunerItem> readItems()
        {
            var items = new List<SystemTunerItem>
            {
                item(defragName, configDefrag->GetSetting(), configDefrag->IsOptimal(), "Turn off scheduled defragmentation"),
                item(superfetchName, configSuperfetch->GetSetting(), configSuperfetch->IsOptimal(), "Disable Superfetch"),
                item(readyBoostName, configReadyBoost->GetSetting(), configReadyBoost->IsOptimal(), "Disable ReadyBoost"),
            };
            // The RAID write cache item is added only when at least one device reports RAID, so
            // the list holds three or four items.
            if (devices.Any(d => d.RAID))
            {
                items.Add(item(rstCacheName, configRSTCache->GetSetting(), configRSTCache->IsOptimal(), "Enable write-back caching"));
            }
            return items;
        }

        private static SystemTunerItem item(string name, string setting, bool optimal, string action)
        {
            // An optimal item gets an empty Action and TuneButton and Green; a non-optimal one
            // shows its action text, "Tune" and Orange.
            return new SystemTunerItem
            {
                TunerName = name,
                Setting = setting,
                Optimized = optimal,
                Status = optimal ? "Optimized" : "Not optimized",
                Action = optimal ? "" : action,
                Color = optimal ? "Green" : "Orange",
                TuneButton = optimal ? "" : "Tune",
            };
        }

        private unsafe void onFinalize()
        {
            // Each pointer is set to null after Destroy, so a second call skips it.
            if (configDefrag != null) { tdk.features.system_tuner.ConfigDefrag.Destroy(configDefrag); configDefrag = null; }
            if (configSuperfetch != null) { tdk.features.system_tuner.ConfigSuperFetch.Destroy(configSuperfetch); configSuperfetch = null; }
            if (configReadyBoost != null) { tdk.features.system_tuner.ConfigReadyBoost.Destroy(configReadyBoost); configReadyBoost = null; }
            if (configRSTCache != null) { tdk.features.system_tuner.ConfigRSTCache.Destroy(configRSTCache); configRSTCache = null; }
        }
    }
}
