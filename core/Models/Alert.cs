namespace Fusion.MobileHealthFund.Core.Models
{
    public enum AlertStyle
    {
        Info,
        Warning,
        Error,
        Success,
    }

    /// <summary>A notice the fund shows the member on the dashboard.</summary>
    public class Alert
    {
        public string AlertId { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }

        /// <summary>A page with more about the notice.</summary>
        public string Link { get; set; }

        public AlertStyle Style { get; set; }

        /// <summary>A persisted notice stays until the fund removes it; the member can't dismiss it.</summary>
        public bool IsPersisted { get; set; }
    }
}
