using System.IO;
using System.Linq;
using Interfaces.Repositories;
using SetupCore.Interfaces.Inf;
using SetupCore.Interfaces.Logging;

namespace SetupLanbero.Repositories
{
    /// <summary>
    /// Parses the INF of the extracted drivers: the first *.inf found in the drivers folder and its
    /// subfolders, by path order. Without extracted drivers NvmeMpDocument stays null.
    /// </summary>
    public class InfRepository : IInfRepository
    {
        private readonly IInfParser _infParser;
        private readonly ILogger _logger;

        public InfRepository(IInfParser infParser, ILogger logger)
        {
            _infParser = infParser;
            _logger = logger;
        }

        public IInfDocument NvmeMpDocument { get; private set; }

        public void Load(IDriverRepository driverBundles)
        {
            var drivers = driverBundles.Drivers;
            if (drivers == null || !drivers.IsExtracted)
            {
                _logger.Warn("Drivers not extracted, no INF to load");
                return;
            }

            var infPath = Directory.GetFiles(drivers.Path, "*.inf", SearchOption.AllDirectories)
                .OrderBy(p => p, System.StringComparer.OrdinalIgnoreCase)
                .FirstOrDefault();
            if (infPath == null)
            {
                _logger.Warn($"No INF found in {drivers.Path}");
                return;
            }

            NvmeMpDocument = _infParser.Parse(infPath);
            _logger.Info($"Loaded {NvmeMpDocument.InfFileName}, driver version {NvmeMpDocument.DriverVersion}");
        }
    }
}
