namespace Fusion.MobileHealthFund.Core.Services
{
    /// <summary>Reports errors the member ran into.</summary>
    public interface ICrashService
    {
        void TrackError(Exception exception, IDictionary<string, string> properties = null);
    }
}
