using System.Globalization;

namespace Fusion.MobileHealthFund.Core.Models
{
    public enum ClaimStatus
    {
        Pending,
        Approved,
        Paid,
        Declined,
    }

    /// <summary>A claim made on the membership, for one service to one person.</summary>
    public class Claim
    {
        public string ClaimId { get; set; }

        public int PersonId { get; set; }

        public string PersonName { get; set; }

        public DateTime ServiceDate { get; set; }

        public string ServiceDateShortText => ServiceDate.ToString("d MMM yyyy");

        public ClaimEffectiveType EffectiveType { get; set; }

        public ClaimStatus Status { get; set; }

        public DateTime ClaimStatusEffectiveDate { get; set; }

        public string ClaimStatusDescription { get; set; }

        /// <summary>Why the claim was declined or paid less, when it was.</summary>
        public string Reason { get; set; }

        /// <summary>What the provider charged.</summary>
        public decimal ChargeAmount { get; set; }

        /// <summary>What the fund pays.</summary>
        public decimal BenefitAmount { get; set; }

        public decimal? MedicareBenefitAmount { get; set; }

        public ClaimProvider Provider { get; set; }

        public ClaimService Service { get; set; }

        /// <summary>Set by the fund where the benefit is not to be shown, such as one not yet assessed.</summary>
        public bool HideBenefitAmount { get; set; }

        /// <summary>What the provider charged, e.g. "$1,250.00".</summary>
        public string FeeDisplayText => AmountText(ChargeAmount);

        /// <summary>What Medicare pays, or empty when it pays nothing.</summary>
        public string MedicareBenefitDisplayText => MedicareBenefitAmount is decimal amount ? AmountText(amount) : string.Empty;

        private static string AmountText(decimal amount) => $"${amount.ToString("#,##0.00", CultureInfo.InvariantCulture)}";
    }

    /// <summary>Who gave the service.</summary>
    public class ClaimProvider
    {
        public string ProviderCode { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }
    }

    /// <summary>The service claimed for.</summary>
    public class ClaimService
    {
        public string Code { get; set; }

        public string Description { get; set; }
    }
}
