/*
 * Tests the drive feature view models end to end through a Rig that adds drives, holds fake
 * operations per drive index on its Executor, and builds the drive container. Each test installs a
 * fake for drive 0, takes the feature's view model from the container, runs its commands, steers
 * the fake's progress or outcome, and polls with Until, because results reach the view models
 * asynchronously. The firmware and over-provisioning tests then raise a rescan, which rebuilds the
 * view models, and check that the outcome carries over to the new instances.
 */
using System.Linq;
using System.Threading.Tasks;
using Domain.Interfaces;
using Presentation.Interfaces;
using Presentation.ViewModels;
using Xunit;
using static Tests.ViewModels.DriveTests;

namespace Tests.ViewModels
{
    public class FeatureTests
    {
        [Fact]
        public async Task ADiagnosticScanRunsShowsItsProgressAndIsStopped()
        {
            var rig = new Rig();
            rig.AddDrive(0, "NVMe drive");
            var scan = rig.Executor.Scans[0] = new Scan();
            var selector = (DiagnosticScanSelectionViewModel)rig.DriveContainer().DriveSwitchViewModelList.Single().DriveFeaturesViewModel.DiagnosticScanSelector;
            var shortScan = selector.DiskDiagnosticScanViewModel;

            Assert.Equal((DiagnosticScanType.Short, DiagnosticScanVisualStatus.NotRunning), (shortScan.ScanType, shortScan.VisualStatus));
            Assert.Equal("Short & Quick Success", selector.PassMsg);

            FeatureStatus? announced = null;
            // The ??= keeps only the first status raised, so later events cannot overwrite the
            // status that RunCommand announced.
            shortScan.FeatureStatusEventHandler += (_, _) => announced ??= shortScan.Status;
            shortScan.RunCommand.Execute(null);
            // These hold straight after Execute returns, before any await, so the switch to
            // running happens synchronously.
            Assert.Equal((true, DiagnosticScanVisualStatus.Running, FeatureStatus.InProgress), (shortScan.IsRunning, shortScan.VisualStatus, announced));
            // Progress set on the fake reaches CompletionPercent only asynchronously, hence the
            // polling.
            scan.Progress = 30;
            await Until(() => shortScan.CompletionPercent == 30);

            // The run's own end may still reach Status after the stop (Canceled, shown as Stopped too), so only what the stop settles is checked.
            shortScan.CancelCommand.Execute(null);
            await Until(() => shortScan.VisualStatus == DiagnosticScanVisualStatus.Stopped);
            // Stopping keeps the last reported percentage, 30 here, instead of resetting it.
            Assert.Equal(30, shortScan.CompletionPercent);
            Assert.True(scan.IsCanceled);

            selector.SelectedDiagnosticScanType = DiagnosticScanType.Extended;
            // The selector's text follows the newly selected type even though the short scan was
            // the one stopped.
            Assert.Equal("Extended Task is in progress.", selector.ProgressStatus);
        }

        [Fact]
        public async Task AWriteCacheFlushShowsItsOutcome()
        {
            var rig = new Rig();
            rig.AddDrive(0, "NVMe drive");
            var flush = rig.Executor.Flushes[0] = new Scan();
            var clearWriteCache = rig.DriveContainer().DriveSwitchViewModelList.Single().DriveFeaturesViewModel.ClearWriteCacheViewModel;

            Assert.Equal(ClearWriteCacheVisualStatus.ClearWriteCacheOn, clearWriteCache.VisualStatus);
            clearWriteCache.RunCommand.Execute(null);
            // Finish(true) reports a successful flush, which should surface as CleanSuccess.
            flush.Finish(true);
            await Until(() => clearWriteCache.VisualStatus == ClearWriteCacheVisualStatus.CleanSuccess);
        }

        [Fact]
        public async Task AFirmwareUpdateTheDriveRefusesIsRetriedAndThenWaitsForARestart()
        {
            var rig = new Rig();
            rig.AddDrive(0, "NVMe drive");
            var drive = rig.Executor.Firmware[0] = new Firmware();
            var container = rig.DriveContainer();
            var firmware = (FirmwareUpdateViewModel)container.DriveSwitchViewModelList.Single().DriveFeaturesViewModel.FirmwareUpdateViewModel;

            // The fake reports FW1 installed and FW2 as the target, so the drive starts as needing
            // an update.
            Assert.Equal((FirmwareUpdateVisualStatus.UpdateRequired, "FW1", "FW2"), (firmware.VisualStatus, firmware.FirmwareVersion, firmware.TargetFirmwareVersion));
            firmware.UpdateFirmwareDiskCommand.Execute(null);
            Assert.Equal(FirmwareUpdateVisualStatus.InProgress, firmware.VisualStatus);
            // The fake reports 40 percent while its outcome is still unsettled, so the update
            // stays in progress until the outcome is set.
            await Until(() => firmware.UpdateFirmwareDiskProgress == 40);
            // A false outcome is the drive refusing the update, which must fail without offering a
            // restart.
            drive.Outcome.SetResult(false);
            await Until(() => firmware.VisualStatus == FirmwareUpdateVisualStatus.UpdateFailed);
            Assert.False(firmware.ShowRestartPopup);

            firmware.BackToStartViewAfterFailCommand.Execute(null);
            Assert.Equal(FirmwareUpdateVisualStatus.UpdateRequired, firmware.VisualStatus);
            // The first outcome is already settled, so the retry needs a fresh one.
            drive.Outcome = new();
            firmware.UpdateFirmwareDiskCommand.Execute(null);
            drive.Outcome.SetResult(true);
            await Until(() => firmware.ShowRestartPopup);
            // Updates counts both attempts, the refused one and the retry.
            Assert.Equal(2, drive.Updates);

            firmware.RebootLaterCommand.Execute(null);
            Assert.Equal((FirmwareUpdateVisualStatus.UpdateReadyToReboot, false), (firmware.VisualStatus, firmware.ShowRestartPopup));
            // Until the machine restarts, the drive's rebuilt view keeps asking for it.
            rig.Notifier.RaiseRescanEvent();
            // The rescan rebuilds the view models, and IsUpdating turns false once that is done.
            await Until(() => !container.IsUpdating);
            var rebuilt = container.DriveSwitchViewModelList.Single().DriveFeaturesViewModel.FirmwareUpdateViewModel;
            Assert.NotSame(firmware, rebuilt);
            Assert.Equal(FirmwareUpdateVisualStatus.UpdateReadyToReboot, rebuilt.VisualStatus);

            rebuilt.RebootCommand.Execute(null);
            await Until(() => rig.Restarts.Count == 1);
            // After the restart is requested, Settings holds no values.
            Assert.Empty(rig.Settings.Values);
        }
    
        [Fact]
        public async Task AnOverProvisioningAreaOfTheChosenSizeIsEnabledAndTheOutcomeOutlivesTheRescan()
        {
            var rig = new Rig();
            rig.AddDrive(0, "NVMe drive", sizeGb: 100);
            // No fake Uop is installed for drive 1, so its view model reports over-provisioning as
            // unsupported.
            rig.AddDrive(1, "NVMe drive without it");
            var drive = rig.Executor.Uop[0] = new Uop();
            var container = rig.DriveContainer();
            var uop = container.DriveSwitchViewModelList[0].DriveFeaturesViewModel.UserOverprovisioningViewModel;

            Assert.Equal(UserOverProvisioningVisualStatus.ReadyDisabled, uop.Properties.VisualStatus);
            Assert.Equal(UserOverProvisioningVisualStatus.UopNotSupported, container.DriveSwitchViewModelList[1].DriveFeaturesViewModel.UserOverprovisioningViewModel.Properties.VisualStatus);
            // For the 100 GB drive the defaults split as 30 selected, 10 free and 60 restricted,
            // adding up to the full size.
            Assert.Equal((30d, 10d, 60d), (uop.Properties.SelectedUopAreaGB, uop.Properties.FreeSpaceGB, uop.Properties.RestrictedSpaceGB));
            uop.Properties.SelectedUopAreaGB = 50;
            // Selecting 50 leaves no free space, and the pie share is 50 of 100 GB, which is 0.5.
            Assert.Equal((0d, 0.5), (uop.Properties.FreeSpaceGB, uop.Properties.PieChartOverprovisionedArea));

            await uop.EnableAsync();
            await Until(() => !container.IsUpdating);

            // 40UL << 30 is 40 × 1,073,741,824 bytes, which is 40 GiB.
            Assert.Equal(40UL << 30, drive.Size);
            var rebuilt = container.DriveSwitchViewModelList[0].DriveFeaturesViewModel.UserOverprovisioningViewModel;
            Assert.NotSame(uop, rebuilt);
            // The rebuilt view model reads its state back from the drive, so it shows 40 rather
            // than the 50 that was selected.
            Assert.Equal((UserOverProvisioningVisualStatus.EnabledPassed, 40d), (rebuilt.Properties.VisualStatus, rebuilt.Properties.SelectedUopAreaGB));
        }
    }
}
