/*
 * Checks that SMART attributes and the disk temperature of a simulated NVMe drive, described by
 * the JSON given to SimulatedDrives, come back through the executor. Joining the SimulatedDrives
 * collection keeps xUnit from running this class in parallel with other tests in that collection.
 */
using System.Linq;
using Domain.Interfaces;
using Xunit;

namespace Tests.DataAccess
{
    [Collection(SimulatedDrives.Collection)]
    public class SmartTests
    {
        [Fact]
        public void SmartEntitiesAndTemperatureComeFromTheDrive()
        {
            using var machine = new SimulatedDrives(@"{ ""drives"": [ { ""deviceNumber"": 0, ""model"": ""NV1"", ""serial"": ""S1"", ""bus"": ""NVMe"",
              ""temperatureCelsius"": 78,
              ""smart"": { ""criticalWarning"": 2, ""availableSpare"": 9, ""availableSpareThreshold"": 10, ""percentageUsed"": 3,
                           ""dataUnitsRead"": 25000000, ""powerOnHours"": 4021 } } ] }");

            var smart = machine.Executor.ExecuteSmart(0).ToDictionary(s => s.Name, s => s.RawData);
            Assert.Equal("4021", smart[SmartName.PowerOnHours]);
            Assert.Equal("25000000", smart[SmartName.DataUnitsRead]);
            // AvailableSpaceBelowThreshold is expected to read False even though availableSpare 9
            // lies under availableSpareThreshold 10.
            Assert.Equal(("True", "False"), (smart[SmartName.TemperaturePassedThreshold], smart[SmartName.AvailableSpaceBelowThreshold]));
            // Composite temperature is expected in kelvin: 78 °C gives 78 + 273 = 351.
            Assert.Equal((78 + 273).ToString(), smart[SmartName.CompositTemperature]);

            Assert.Equal(78, machine.Executor.GetSmartDiskTemperatureProvider(0).GetDiskTemperatureCelsius());
        }
    }
}
