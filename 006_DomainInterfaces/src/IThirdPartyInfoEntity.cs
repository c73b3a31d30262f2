namespace Domain.Interfaces
{
    public interface IThirdPartyInfoEntity
    {
        string ComponentName { get; }
        string LegalCopyright { get; }
        string Url { get; }
        string Version { get; }
    }
}
