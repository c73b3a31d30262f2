/*
 * Tests the drive lock that stops two features from running on the same drive at once, through one
 * event notifier shared by every use case a test builds. A blocking operation announces its drives
 * through the notifier. Other use cases on those drives record the running feature's name and
 * refuse to start, and the name is cleared when the operation ends, even if it throws. The fake
 * provider records the size it was asked to enable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using Domain.Entities;
using Domain.Interfaces;
using Domain.UseCases;
using Domain.Utils;
using Xunit;

namespace Tests.Domain
{
    public class BlockingOperationTests
    {
        private readonly NullLogger _logger = new();
        private readonly EventNotifier _notifier = new();

        [Fact]
        public async Task AFeatureOnAnOverlappingDriveBlocksUntilItFinishes()
        {
            var provider = new UopProvider();
            var uop = new PerformUserOverprovisioningUseCase(provider, _logger, 2, _notifier);
            // Erase holds drives 2 and 3, which includes drive 2, used by the over-provisioning
            // use case.
            var erase = new BlockingOperationUseCase(_notifier, new List<uint> { 2, 3 }, _logger, FeatureName.SecureErase);
            var release = new TaskCompletionSource<bool>();

            // Left unawaited, so the erase keeps running until release completes its task.
            var running = erase.RunBlockingOperationAsync(() => release.Task);
            var refused = await Assert.ThrowsAsync<Exception>(() => uop.EnableAsync(100));
            Assert.Equal(FeatureName.SecureErase, uop.OtherRunningFeatureName);
            // A feature never reports itself as the other running feature.
            Assert.Null(erase.OtherRunningFeatureName);
            release.SetResult(true);
            await running;

            Assert.Contains("SecureErase", refused.Message);
            Assert.Null(uop.OtherRunningFeatureName);
            // The refused enable never reached the provider.
            Assert.Null(provider.Enabled);
            Assert.True(await uop.EnableAsync(200));
            // Asking for 200 gives 150, the MaxSize the fake provider reports, so a request above
            // the maximum is held to it.
            Assert.Equal(150ul, provider.Enabled);

            // A blocking operation that throws still releases the drives.
            await Assert.ThrowsAsync<InvalidOperationException>(() => erase.RunBlockingOperationAsync<bool>(() => throw new InvalidOperationException()));
            Assert.Null(uop.OtherRunningFeatureName);
        }

        [Theory]
        [InlineData(FeatureName.Trim, new uint[] { 1 }, false)]
        [InlineData(FeatureName.Trim, new uint[] { 1, 2 }, false)]
        [InlineData(FeatureName.SecureErase, new uint[] { 2 }, false)]
        [InlineData(FeatureName.SecureErase, new uint[] { 1, 4 }, true)]
        [InlineData(FeatureName.DriverUpdate, new uint[0], true)]
        public void OnlyAnotherFeatureOnTheSameDrivesOrOnAllDrivesIsAffecting(FeatureName other, uint[] drives, bool affected)
        {
            var trim = new BlockingOperationUseCase(_notifier, new List<uint> { 1 }, _logger, FeatureName.Trim);

            Assert.Equal(affected, trim.IsCurrentFeatureAffected((other, true, new List<uint>(drives))));
        }

        [Fact]
        public async Task ARunnerRefusesToStartWhileAnotherFeatureHoldsItsDrive()
        {
            var feature = new FakeRunningFeature();
            var completed = 0;
            // A runner for device 0 whose blocking operation guards drive 0 for ClearWriteCache;
            // the lambda builds the FeatureResult the runner reports.
            var runner = new ExclusiveRunnableUseCase(_logger, feature, (p, c, cat, code) => new FeatureResult(p, c, cat, code), 0,
                new BlockingOperationUseCase(_notifier, new List<uint> { 0 }, _logger, FeatureName.ClearWriteCache));
            runner.RunCompleted += (s, r) => completed++;

            _notifier.RaiseFeatureStarted(FeatureName.FirmwareUpdate, new List<uint> { 0 });
            await Assert.ThrowsAsync<Exception>(() => runner.RunAsync(5));
            // While FirmwareUpdate holds drive 0, the feature is never executed and RunCompleted
            // is not raised.
            Assert.Equal((0, 0, FeatureName.FirmwareUpdate), (feature.Executions, completed, runner.OtherRunningFeatureName));

            _notifier.RaiseFeatureFinished(FeatureName.FirmwareUpdate, new List<uint> { 0 });
            await runner.RunAsync(5);
            Assert.Equal((1, 1), (feature.Executions, completed));
        }
    
        private class UopProvider : IUserOverprovisioningProvider
        {
            public ulong? Enabled;
            /// <summary>
            /// The fake sizes, in tuple order: MaxNoShrinkSize 120, MaxSize 150, MinSize 10.
            /// </summary>
            public Task<(ulong? MaxNoShrinkSize, ulong? MaxSize, ulong? MinSize)> GetSizesAsync() => Task.FromResult(((ulong?)120, (ulong?)150, (ulong?)10));
            public Task<bool> EnableAsync(ulong requestedSize) { Enabled = requestedSize; return Task.FromResult(true); }
            public bool IsSupported() => true;
            public bool? IsEnabled() => Enabled.HasValue;
            public ulong? GetCurrentSize() => Enabled;
            public Task<bool> DisableAsync(bool extendDataPartition) => throw new NotImplementedException();
        }
    }
}
