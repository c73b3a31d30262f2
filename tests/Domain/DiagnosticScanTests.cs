/*
 * Tests the diagnostic scan use cases over the in-memory doubles. The first test builds
 * DiagnosticScanUseCase with a creator that wraps a FakeRunningFeature in an
 * ExclusiveRunnableUseCase and a BlockingOperationUseCase. It then runs the short scan of the only
 * NVMe drive and checks the result, the progress reports and which features ran. The second test
 * feeds self-test results to GetDiagnosticScanResultsUseCase and checks which entry counts as the
 * last scan and how many hours have passed since it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using Domain.Entities;
using Domain.Interfaces;
using Domain.UseCases;
using Domain.Utils;
using Xunit;

namespace Tests.Domain
{
    public class DiagnosticScanTests
    {
        [Fact]
        public async Task ScansAreOfferedPerNvmeDriveAndReportTheirResult()
        {
            var logger = new NullLogger();
            var notifier = new EventNotifier();
            // Device 1 is marked as not NVMe, so only device 0 is expected to be offered scans.
            var mapper = new FakeDeviceMapper { Devices = { new DeviceDto { DeviceNumber = 0 }, new DeviceDto { DeviceNumber = 1, IsNVMe = false } } };
            // Each creator call appends its feature here in creation order, so the last assertion
            // can tell which feature actually ran.
            var features = new List<FakeRunningFeature>();
            // As UseCasesModule.GetDiagnosticScanUseCaseCreator joins them.
            var useCase = new DiagnosticScanUseCase(logger, mapper, (dto, type) =>
            {
                var feature = new FakeRunningFeature();
                features.Add(feature);
                // The result factory passes its four arguments straight through to FeatureResult.
                return new ExclusiveRunnableUseCase(logger, feature, (pass, canceled, category, code) => new FeatureResult(pass, canceled, category, code), dto.DeviceNumber,
                    new BlockingOperationUseCase(notifier, new List<uint> { dto.DeviceNumber }, logger, FeatureName.DiagnosticScan));
            });
            var runners = new List<(uint, IDictionary<DiagnosticScanType, IExclusiveRunnableUseCase>)>();

            Assert.True(useCase.PopulateDiagnosticScanUseCases(runners));
            // Assert.Single also fails if the non-NVMe drive got an entry of its own.
            var (device, scans) = Assert.Single(runners);
            Assert.Equal(0u, device);
            IFeatureResult result = null;
            var percents = new List<int>();
            var shortScan = scans[DiagnosticScanType.Short];
            // Handlers are attached before RunAsync, so events raised during the run are caught.
            shortScan.RunCompleted += (s, r) => result = r;
            shortScan.PercentUpdated += (s, p) => percents.Add(p);
            await shortScan.RunAsync(5);

            Assert.True(result.IsPassed);
            Assert.False(result.IsCanceled);
            // FakeRunningFeature holds at 50 until its Progress is read once or 500 ms pass, so 50
            // shows up here only if the use case read progress while the feature was running.
            Assert.Contains(50, percents);
            // The expected {1, 0} means the creator made two features for device 0, and only the
            // first one, the one behind the short scan, ran once.
            Assert.Equal(new[] { 1, 0 }, features.Select(f => f.Executions));
        }

        [Fact]
        public void LastScanIsPairedWithTheHoursSinceIt()
        {
            var executor = new FakeFeatureExecutor
            {
                SelfTestResults = (device, results) =>
                {
                    // The test expects the 11950-hour entry to be taken as the last scan, over the
                    // 11000 entry and the -1 entry.
                    results.Add(new ScanResult { PowerOnHours = -1 });
                    results.Add(new ScanResult { PowerOnHours = 11950, ResultType = DiagnosticScanResultType.NoErrors });
                    results.Add(new ScanResult { PowerOnHours = 11000 });
                    return true;
                },
            };
            IGetDiagnosticScanResultsUseCase useCase = new GetDiagnosticScanResultsUseCase(new NullLogger(), executor);
            // Current power-on hours come from the PowerOnHours SMART entity, here "12000".
            var smart = new List<ISmartEntity> { new SmartEntity(SmartName.PowerOnHours, "12000") };

            // Passing smart with "in" hands it over by read-only reference; the expected hours are
            // 12000 − 11950 = 50.
            var (last, hours) = useCase.GetDstLastResultInfo(0, in smart);
            // With no SMART entities, the last result is expected to be null and the hours 0.
            var (none, noHours) = useCase.GetDstLastResultInfo(0, new List<ISmartEntity>());

            Assert.Equal((11950L, DiagnosticScanResultType.NoErrors), (last.PowerOnHours, last.ResultType));
            Assert.Equal((BigInteger?)50, hours);
            Assert.Null(none);
            Assert.Equal((BigInteger?)0, noHours);
        }

        /// <summary>
        /// A minimal settable result DTO; the tests set only PowerOnHours and ResultType.
        /// </summary>
        private class ScanResult : IDiagnosticScanResultDto
        {
            public long FailingLba { get; set; }
            public bool FailingLbaValid { get; set; }
            public int NamespaceIdentifier { get; set; }
            public bool NamespaceIdentifierValid { get; set; }
            public long PowerOnHours { get; set; }
            public DiagnosticScanResultType ResultType { get; set; }
            public byte SegmentNumber { get; set; }
            public byte StatusCode { get; set; }
            public byte StatusCodeType { get; set; }
            public bool StatusCodeTypeValid { get; set; }
            public bool StatusCodeValid { get; set; }
            public DiagnosticScanType TestType { get; set; }
        }
    }
}
