namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A kind of message, such as a claim notice ("CLM") or a statement ("STM").</summary>
    public class InboxMessageType
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
