namespace Presentation.Interfaces
{
    /// <summary>
    /// The outcome of a hints request. The outcome view names it in its own words: AllPass is
    /// Success, AllFail is Fail and SomeVolumesFail is MixedRequests.
    /// </summary>
    public enum HintsRequestStatus
    {
        Success,
        Fail,
        MixedRequests,
        AllPass = Success,
        AllFail = Fail,
        SomeVolumesFail = MixedRequests
    }
}
