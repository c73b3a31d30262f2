namespace SetupLanbero.Tools.Logging;

/// <summary>
/// The same logger serves the storage tool: its domain's logger contract adds a separated info
/// entry, a title entry and a change of config in the domain's terms.
/// </summary>
public partial class Logger : Domain.Interfaces.ILogger
{
    private const string Separator = "----------";
    private const string TitleLine = "==========";

    /// <summary>
    /// An info entry set apart from the entries around it, for the start of a step.
    /// </summary>
    public void InfoWithSeparator(string message)
    {
        Info($"{Separator} {message} {Separator}");
    }

    /// <summary>
    /// An info entry between two lines, for the start of a whole part of a run.
    /// </summary>
    public void Title(string title)
    {
        Info(TitleLine);
        Info(title);
        Info(TitleLine);
    }

    public void ChangeConfig(Domain.Interfaces.ILoggerConfig config)
    {
        ChangeConfig(new LoggerConfig
        {
            LogDirPath = config.LogDirPath,
            LogFileName = config.LogFileName,
            ArchiveFileName = config.ArchiveFileName,
            ArchiveAboveSize = config.ArchiveAboveSize,
        });
    }
}
