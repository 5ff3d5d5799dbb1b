namespace Fusion.MobileHealthFund.Core.Services
{
    /// <summary>Records what the member does, for the fund's analytics.</summary>
    public interface IAnalyticsService
    {
        void LogEvent(string name, IDictionary<string, object> parameters = null);

        void SetCurrentScreen(string screenName, string screenClass);

        void SetUserId(string userId);

        void SetUserProperty(string name, string value);
    }
}
