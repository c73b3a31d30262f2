/*
 * Tests the drive list and the per-drive view models built from a rig of fake mapper, executor and
 * notifier. The first test checks drive order. It also checks that a rescan raised through the
 * notifier rebuilds the drive view models while each drive keeps its selected feature. The second
 * test checks health, SMART ratings and SMART name filtering. Until waits for asynchronous updates
 * by polling a condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Domain.Entities;
using Domain.Interfaces;
using Presentation.Interfaces;
using Xunit;

namespace Tests.ViewModels
{
    public class DriveTests
    {
        internal static async Task Until(Func<bool> condition)
        {
            // Polls every 10 ms and fails the test once about 30 seconds pass without the
            // condition holding.
            for (var waited = 0; !condition(); waited += 10)
            {
                Assert.True(waited < 30_000, "timed out");
                await Task.Delay(10);
            }
        }

        [Fact]
        public async Task DrivesAreListedOsDriveFirstAndKeepTheirSelectedFeatureAcrossARescan()
        {
            var rig = new Rig();
            rig.AddDrive(1, "Data drive");
            // The OS drive is added second but must still be listed first.
            rig.AddDrive(0, "OS drive", isOsDrive: true);
            // This device entry is made non-NVMe, which is what the drive kind check below relies
            // on.
            rig.Mapper.Devices[0].IsNVMe = false;
            var container = rig.DriveContainer();
            string[] Listed() => container.DriveSwitchViewModelList.Select(d => d.DriveInfoCollapsedViewModel.StorageDeviceViewModel.ProductName).ToArray();

            Assert.Equal(new[] { "OS drive", "Data drive" }, Listed());
            var dataDrive = container.DriveSwitchViewModelList[1].DriveFeaturesViewModel;
            Assert.Equal(1u, dataDrive.DriveInfoViewModel.DeviceNumber);
            // A SATA solid-state drive is an SSD, not an HDD.
            Assert.EndsWith(" SSD", container.DriveSwitchViewModelList[1].DriveInfoCollapsedViewModel.StorageDeviceViewModel.DriveKind);
            dataDrive.SelectedFeature = typeof(IFirmwareUpdateViewModel);

            rig.AddDrive(2, "New drive");
            rig.Notifier.RaiseRescanEvent();
            // The rescan runs asynchronously, so the test waits for IsUpdating to clear before
            // reading the list.
            await Until(() => !container.IsUpdating);

            Assert.Equal(new[] { "OS drive", "Data drive", "New drive" }, Listed());
            // The view model is rebuilt, yet the next assertion shows its selected feature carried
            // over, while the other drives have none.
            Assert.NotSame(dataDrive, container.DriveSwitchViewModelList[1].DriveFeaturesViewModel);
            Assert.Equal(new[] { null, typeof(IFirmwareUpdateViewModel), null }, container.DriveSwitchViewModelList.Select(d => d.DriveFeaturesViewModel.SelectedFeature));
        }

        [Fact]
        public void SmartAttributesAreRatedAndFilteredByTheirShownNamesAndHealthIsShown()
        {
            var rig = new Rig();
            rig.AddDrive(0, "NVMe drive");
            // Health 87 must show both as DeviceHealth and as life remaining.
            rig.Executor.Health[0] = 87;
            rig.Executor.Smart[0] = new List<ISmartEntity>
            {
                new SmartEntity(SmartName.AvailableSpare, "5"),
                new SmartEntity(SmartName.AvailableSpareThreshold, "10"),
                new SmartEntity(SmartName.PowerOnHours, "1200"),
            };

            var features = Assert.Single(rig.DriveContainer().DriveSwitchViewModelList).DriveFeaturesViewModel;
            var smart = features.SmartInformationViewModel;

            Assert.Equal(87, ((Presentation.ViewModels.DriveViewModel)features.DriveInfoViewModel).DeviceHealth);
            Assert.Equal(87, features.DriveInfoViewModel.DeviceLifeRemaining);
            // Available spare 5 is below its threshold of 10, so it is rated Critical, and
            // power-on hours get no rating. The threshold entry is left out of this comparison.
            Assert.Equal(new[] { ("5", (SmartStatus?)SmartStatus.Critical), ("1200", null) },
                smart.SmartViewModelList.Where(s => s.Name != SmartName.AvailableSpareThreshold).Select(s => (s.RawData, s.Status)));

            // The filter matches against the shown names. SPARE keeps the two spare entries and
            // hides power-on hours, text that matches nothing sets AllHidden, and empty text shows
            // everything again.
            smart.InputText = "SPARE";
            Assert.Equal(new[] { true, true, false }, smart.SmartViewModelList.Select(s => s.IsVisible));
            smart.InputText = "no such attribute";
            Assert.True(smart.AllHidden);
            smart.InputText = "";
            Assert.All(smart.SmartViewModelList, s => Assert.True(s.IsVisible));
        }
    }
}
