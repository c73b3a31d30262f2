using System.Linq;
using Domain.Interfaces;
using Domain.UseCases;
using Xunit;

namespace Tests.DataAccess
{
    [Collection(SimulatedDrives.Collection)]
    public class SmartTests
    {
        [Fact]
        public void SmartEntitiesTemperatureAndItsRatingComeFromTheDrive()
        {
            using var machine = new SimulatedDrives(@"{ ""drives"": [ { ""deviceNumber"": 0, ""model"": ""NV1"", ""serial"": ""S1"", ""bus"": ""NVMe"",
              ""temperatureCelsius"": 78,
              ""smart"": { ""criticalWarning"": 2, ""availableSpare"": 9, ""availableSpareThreshold"": 10, ""percentageUsed"": 3,
                           ""dataUnitsRead"": 25000000, ""powerOnHours"": 4021 },
              ""identify"": { ""warningTemperatureThresholdCelsius"": 77, ""criticalTemperatureThresholdCelsius"": 80 } } ] }");

            var smart = machine.Executor.ExecuteSmart(0).ToDictionary(s => s.Name, s => s.RawData);
            Assert.Equal("4021", smart[SmartName.PowerOnHours]);
            Assert.Equal("25000000", smart[SmartName.DataUnitsRead]);
            Assert.Equal(("True", "False"), (smart[SmartName.TemperaturePassedThreshold], smart[SmartName.AvailableSpaceBelowThreshold]));
            Assert.Equal((78 + 273).ToString(), smart[SmartName.CompositTemperature]);

            Assert.Equal(78, machine.Executor.GetSmartDiskTemperatureProvider(0).GetDiskTemperatureCelsius());

            // The rating compares the SMART temperature with the identify thresholds, both in Kelvin.
            var thresholds = new NvmeDiskTemperatureThresholdProvider(SimulatedDrives.Logger, machine.Executor);
            var rating = new GetSmartStatusUseCase(thresholds, SimulatedDrives.Logger);
            var entities = machine.Executor.ExecuteSmart(0);
            var spareThreshold = rating.GetAvailableSpareTreshold(entities);
            Assert.Equal(SmartStatus.Warning, rating.GetSmartStatus(0, entities.Single(s => s.Name == SmartName.CompositTemperature), spareThreshold));
            Assert.Equal(SmartStatus.Critical, rating.GetSmartStatus(0, entities.Single(s => s.Name == SmartName.AvailableSpare), spareThreshold));
        }
    }
}
