/*
 * Drives the RAID creation wizard end to end over the Rig's test doubles, from choosing a type,
 * through picking members and naming the volume, to the migration page reporting a created volume.
 * Each page's NextCommand sets the next page as the ContextSwitcher's context, so the test reads
 * every page back from switcher.Context. The final asserts check the fake Raid record that the
 * executor filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Domain.Interfaces;
using Domain.UseCases;
using Presentation.Interfaces;
using Presentation.ViewModels;
using Xunit;
using static Tests.ViewModels.DriveTests;

namespace Tests.ViewModels
{
    public class RaidWizardTests
    {
        [Fact]
        public async Task TheWizardGoesFromTheTypeThroughTheMembersToACreatedVolume()
        {
            var rig = new Rig();
            // Drive 3 is added first so that Devices[0] below is this drive, which is then marked
            // as not NVMe.
            rig.AddDrive(3, "SATA drive");
            rig.Mapper.Devices[0].IsNVMe = false;
            // Sizes are in GB. The expected maximum volume size of 512 later is the smaller of
            // these two members' sizes (1024 and 512).
            rig.AddDrive(1, "Drive A", sizeGb: 1024);
            rig.AddDrive(2, "Drive B", sizeGb: 512);
            // The executor fills this Raid when the volume is created, and the closing asserts
            // read its members, type and name.
            var raid = rig.Executor.Raid = new Raid();
            // The blocking factory receives the ids of the drives taking part, so only those
            // drives are blocked under FeatureName.RAID.
            var operation = new RaidOperationUseCase(rig.Logger, rig.Executor, rig.Mapper,
                ids => new BlockingOperationUseCase(rig.Notifier, ids, rig.Logger, FeatureName.RAID),
                (id, progress, type, running) => new RaidMigrationDto(id, progress, type, running));
            // The pages as ViewModelsModule joins them: each page gets a factory for the next.
            RaidPageableFactory Pages() => new(
                (data, type, pageSwitcher) => (IPageable)Activator.CreateInstance(type, operation, data, pageSwitcher, Pages(), rig.Fetcher),
                (data, pageSwitcher) => new RaidTypeSelectionViewModel(operation, data, pageSwitcher, Pages(), rig.Fetcher, (t, description, info, supported) => new RaidTypeViewModel(t, description, info, supported)),
                (data, pageSwitcher) => new RaidMembersSelectionViewModel(operation, data, pageSwitcher, Pages(), new RaidMemberViewModelProvider(d => new SelectableRaidMemberViewModel(d), rig.ShowDriveInfo)),
                (data, pageSwitcher) => new RaidConfigurationViewModel(operation, data, pageSwitcher, Pages(), rig.Fetcher, new RaidMemberViewModelProvider(d => new SelectableRaidMemberViewModel(d), rig.ShowDriveInfo)),
                (data, pageSwitcher) => new RaidMigrationViewModel(operation, data, rig.Notifier, rig.RescanUseCase));
            // The switcher holds the page currently shown, and each page moves the wizard forward
            // by replacing switcher.Context.
            var switcher = new ContextSwitcher();

            // Creating the first page through the factory also makes it the switcher's context, as
            // the next assert shows.
            var typePage = Pages().Create<RaidTypeSelectionViewModel>(operation, new RaidCreationData(), switcher);
            Assert.Same(typePage, switcher.Context);
            Assert.Equal(new[] { RaidType.StorageSpaces, RaidType.StorageSpacesDirect }, typePage.RaidTypes.Select(t => t.Type));
            Assert.Equal(RaidType.StorageSpaces, typePage.SelectedRaidType.Type);
            // Index 1 is StorageSpacesDirect, which the members page then reports as its selected
            // type.
            typePage.SelectedRaidType = typePage.RaidTypes[1];
            typePage.NextCommand.Execute(null);

            var membersPage = Assert.IsType<RaidMembersSelectionViewModel>(switcher.Context);
            Assert.Equal(RaidType.StorageSpacesDirect, membersPage.SelectedRaidType);
            // Members are listed by drive id. Drive 3, the one marked non-NVMe, is listed but not
            // available.
            Assert.Equal(new[] { (1u, true), (2u, true), (3u, false) }, membersPage.Members.Select(m => (m.DriveId, m.IsAvailable)));
            membersPage.Members[0].IsSelected = true;
            // One selected member is below the minimum for StorageSpacesDirect, and the second
            // selection reaches it.
            Assert.False(membersPage.MinRaidMembersSelected);
            membersPage.Members[1].IsSelected = true;
            Assert.True(membersPage.MinRaidMembersSelected);
            membersPage.NextCommand.Execute(null);

            var configurationPage = Assert.IsType<RaidConfigurationViewModel>(switcher.Context);
            Assert.Equal(new[] { 1u, 2u }, configurationPage.Members.Select(m => m.DriveId));
            Assert.Equal(512, configurationPage.VolumeMaxSize);
            Assert.Equal("New RAID", configurationPage.VolumeName);
            configurationPage.VolumeName = "Data-1";
            // A hyphen makes the name invalid, while the space in "Data 1" is accepted.
            Assert.Equal(RaidConfigurationVisualStatus.InvalidCharacters, configurationPage.RaidConfigurationVisualStatus);
            configurationPage.VolumeName = "Data 1";
            Assert.Equal(RaidConfigurationVisualStatus.Ok, configurationPage.RaidConfigurationVisualStatus);
            configurationPage.NextCommand.Execute(null);

            var migrationPage = Assert.IsType<RaidMigrationViewModel>(switcher.Context);
            // The page reaches Created only after work the test must wait for, so Until waits for
            // the status before progress and the Raid record are checked.
            await Until(() => migrationPage.VisualRaidMigrationStatus == VisualRaidMigrationStatus.Created);
            Assert.Equal(100, migrationPage.MigrationProgress);
            Assert.Equal(new List<uint> { 1, 2 }, raid.Members);
            Assert.Equal(RaidType.StorageSpacesDirect, raid.Type);
            Assert.Equal("Data 1", raid.Name);
        }
    }
}
