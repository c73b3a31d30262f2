/*
 * Fills a newly created system information entity through the feature executor and reports success
 * as a bool.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;


namespace Domain.UseCases;

public class ShowSystemInfoUseCase : IShowSystemInfoUseCase
{
    private IFeatureExecutor _featureExecutor;
    private ILogger _logger;
    private Func<ISystemInformationEntity> _systemInfoEntityCreator;


    public ShowSystemInfoUseCase(ILogger logger, IFeatureExecutor featureExecutor, Func<ISystemInformationEntity> sysemInfoEntityCreator)
    {
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(featureExecutor);
        ArgumentNullException.ThrowIfNull(sysemInfoEntityCreator);

        _logger = logger;
        _featureExecutor = featureExecutor;
        _systemInfoEntityCreator = sysemInfoEntityCreator;
    }

    public bool PopulateSytemInformation(out ISystemInformationEntity systemInfoEntity)
    {
        // Created before the try, so the out value is set even on failure. A false result comes
        // with the entity in whatever state the executor left it.
        systemInfoEntity = _systemInfoEntityCreator();

        try
        {
            _logger.InfoWithSeparator("Executing PopulateSytemInformation");

            // The entity is passed in to be filled; this method reads nothing back from the call.
            _featureExecutor.ExecuteSytemInformation(systemInfoEntity);

            _logger.Info($"Completed PopulateSytemInformation");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Exception thrown at PopulateSytemInformation");
            return false;
        }
        return true;
    }
}
