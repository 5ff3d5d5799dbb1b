namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A premium payment, built up over the payment pages.</summary>
    public class PaymentModel
    {
        /// <summary>Whether the payment is to clear premiums in arrears.</summary>
        public bool ShowArrears { get; set; }
    }
}
