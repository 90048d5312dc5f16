// Stands in for the BestHTTP plug-in: HTTPRequestStates, where a request has got to.
namespace BestHTTP
{
    /// <summary>
    /// The state of a request. Initial and Processing come before the callback; the callback sees
    /// one of the others.
    /// </summary>
    public enum HTTPRequestStates
    {
        Initial,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut
    }
}
