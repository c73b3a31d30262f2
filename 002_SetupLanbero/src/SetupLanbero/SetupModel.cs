using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Interfaces;
using Interfaces.Config;
using Interfaces.SetupProcedures;
using SetupCore;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Logging;
using SetupLanbero.SetupProcedures;

namespace SetupLanbero
{
    /// <summary>
    /// Runs the procedures of the config's setup mode in order, each on an equal share of the
    /// progress. The first unsuccessful procedure ends the run; the result joins all results so
    /// far. ProgressChanged reaches 100 when the run ends.
    /// </summary>
    public class SetupModel : ISetupModel
    {
        private readonly ILogger _logger;
        private readonly IReadOnlyDictionary<SetupMode, Func<IConfig, IEnumerable<ISetupProcedure>>> _proceduresByMode;

        public SetupModel(ILogger logger, IReadOnlyDictionary<SetupMode, Func<IConfig, IEnumerable<ISetupProcedure>>> proceduresByMode)
        {
            _logger = logger;
            _proceduresByMode = proceduresByMode;
        }

        public event EventHandler<int> ProgressChanged;

        public async Task<ISetupResult> RunSetup(IConfig config)
        {
            _logger.Info($"Running setup in mode {config.SetupMode}");
            var results = new List<ISetupResult>();
            try
            {
                if (!_proceduresByMode.TryGetValue(config.SetupMode, out var createProcedures))
                {
                    throw new SetupException(InternalErrorCode.SetupProcedure_UnexpectedSetupMode, $"No procedures for setup mode {config.SetupMode}");
                }

                var procedures = createProcedures(config).ToList();
                // Procedures may report from worker threads (DISM's callbacks); ProgressChanged is raised
                // on the context the run started on (the wizard window's UI thread), where one is.
                var context = SynchronizationContext.Current;
                var progress = new CumulatedProgress(procedures.Count, p =>
                {
                    if (context == null || context == SynchronizationContext.Current)
                    {
                        ProgressChanged?.Invoke(this, p);
                    }
                    else
                    {
                        context.Post(_ => ProgressChanged?.Invoke(this, p), null);
                    }
                });
                foreach (var procedure in procedures)
                {
                    _logger.Info($"Running {procedure.GetType().Name}");
                    var result = await procedure.RunSetup(progress.Get());
                    _logger.Info($"{procedure.GetType().Name} finished, successful: {result.IsSuccessful}, need reboot: {result.NeedReboot}, errors: {string.Join(", ", result.Errors)}");
                    results.Add(result);
                    if (!result.IsSuccessful)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Setup failed");
                results.Add(SetupResult.Failure((ex as SetupException)?.InternalErrorCode ?? InternalErrorCode.Setup_InstallationFailed));
            }

            ProgressChanged?.Invoke(this, 100);
            return SetupResult.Combine(results);
        }
    }
}
