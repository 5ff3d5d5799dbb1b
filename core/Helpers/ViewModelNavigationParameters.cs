namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>A page to open once the member has signed in, with the values it was asked for.</summary>
    public class ViewModelNavigationParameters
    {
        public Type ViewModelType { get; set; }

        public IDictionary<string, string> Parameters { get; set; } = new Dictionary<string, string>();
    }
}
