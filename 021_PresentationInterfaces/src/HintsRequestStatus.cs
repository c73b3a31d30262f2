namespace Presentation.Interfaces
{
    public enum HintsRequestStatus
    {
        Success,
        Fail,
        MixedRequests,
        AllPass,
        AllFail,
        SomeVolumesFail
    }
}
