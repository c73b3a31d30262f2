/*
 * Tests how the RAID use case names and validates volumes against the names the device mapper
 * already lists, starting from one volume called Volume with members 5 and 6. The use case is
 * built with two factories. One gives each operation a RAID blocking operation over its drive ids,
 * and the other makes the migration data. The fake provider records the members and the new name
 * it receives, so a null there shows a refused request never reached it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using Domain.Interfaces;
using Domain.UseCases;
using Domain.Utils;
using Xunit;

namespace Tests.Domain
{
    public class RaidTests
    {
        private readonly EventNotifier _notifier = new();
        private readonly RaidProvider _provider = new();
        private readonly RaidOperationUseCase _useCase;
        private readonly FakeDeviceMapper _mapper = new() { Raids = { new Data.Access.RaidDto { Name = "Volume", Members = { 5, 6 } } } };

        public RaidTests()
        {
            var logger = new NullLogger();
            // As UseCasesModule builds it.
            _useCase = new RaidOperationUseCase(logger, new FakeFeatureExecutor { Raid = _provider }, _mapper,
                ids => new BlockingOperationUseCase(_notifier, ids, logger, FeatureName.RAID),
                (id, progress, type, running) => new RaidMigrationDto(id, progress, type, running));
        }

        [Fact]
        public async Task VolumeNamesMustBeNewShortAndPlain()
        {
            // Volume is taken, so the default gets the first free numbered suffix, 1, while Data
            // is free and is kept as it is.
            Assert.Equal("Volume1", _useCase.GetDefaultRaidName("Volume"));
            Assert.Equal("Data", _useCase.GetDefaultRaidName("Data"));
            // The name check ignores case, so VOLUME collides with the existing Volume.
            Assert.Equal(RaidRenameStatus.NameAlreadyExists, _useCase.ValidateRaidName("VOLUME"));
            // A hyphen makes a name invalid, and so do 17 characters. Letters, digits, underscore
            // and space pass, as in Data_1 x.
            Assert.Equal(RaidRenameStatus.InvalidName, _useCase.ValidateRaidName("Vol-1"));
            Assert.Equal(RaidRenameStatus.InvalidName, _useCase.ValidateRaidName(new string('a', 17)));
            Assert.Equal(RaidRenameStatus.NameValid, _useCase.ValidateRaidName("Data_1 x"));
            // Renaming an unknown volume id gives null and leaves the provider untouched.
            Assert.Null(_useCase.RenameRaid(Guid.NewGuid(), "Volume"));
            // Creating with a name taken in another case yields a null pair, and the provider is
            // never asked to create anything.
            Assert.Equal((null, null), await _useCase.CreateRaidAsync(new RaidCreationData { RaidName = "volume", SelectedMembers = { 1, 2 } }));
            // A creation whose name was never set is refused like any invalid name.
            Assert.Equal((null, null), await _useCase.CreateRaidAsync(new RaidCreationData { SelectedMembers = { 1, 2 } }));
            Assert.Null(_provider.Renamed);
            Assert.Null(_provider.Members);

            // The default name skips a numbered name that is already taken.
            _mapper.Raids.Add(new Data.Access.RaidDto { Name = "Volume1" });
            // With Volume1 now taken as well, the numbering moves on to 2.
            Assert.Equal("Volume2", _useCase.GetDefaultRaidName("Volume"));
        }

        private class RaidProvider : IRaidProvider
        {
            public List<uint> Members;
            public string Renamed;

            public IOperationStatus CreateRaid(List<uint> members, RaidType raidType, RaidStripSize stripSize, out Guid volumeId)
            {
                (Members, volumeId) = (members, Guid.NewGuid());
                return new OperationStatus(true);
            }

            public IOperationStatus GetMigrationInfo(Guid volumeId, out bool isRunning, out RaidMigrationType migrationType, out uint progress) => throw new NotImplementedException();
            public IOperationStatus RenameRaid(Guid volumeId, string newName) { Renamed = newName; return new OperationStatus(true); }
            public IOperationStatus GetSupportedRaidTypes(out IEnumerable<RaidType> raidTypes) => throw new NotImplementedException();
            public IOperationStatus GetCompatibleDrives(uint deviceId, out IEnumerable<uint> compatibleDrives) => throw new NotImplementedException();
            public IOperationStatus GetEstimatedSize(List<uint> members, out ulong minSize, out ulong maxSize) => throw new NotImplementedException();
            public IOperationStatus DeleteRaid(Guid volumeId) => throw new NotImplementedException();
        }
    }
}
