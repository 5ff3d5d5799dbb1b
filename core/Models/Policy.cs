using System.Globalization;

namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>The membership's current cover and what it costs.</summary>
    public class Plan
    {
        public ProductRate ProductRate { get; set; }

        public DateTime? DateJoined { get; set; }

        /// <summary>The date premiums are paid up to.</summary>
        public DateTime? DatePaidTo { get; set; }

        public DateTime? DateNextContribution { get; set; }

        public string DateNextContributionString => DateNextContribution?.ToString("d MMMM yyyy");

        /// <summary>The premium and how often it is paid, e.g. "$152.40 per fortnight".</summary>
        public string ContributionText { get; set; }

        public LastPayment LastPayment { get; set; }

        /// <summary>The product's description document.</summary>
        public string ProductDescriptionUri { get; set; }

        /// <summary>How often premiums are paid: "W", "F", "M", "Q", "H" or "Y".</summary>
        public string ContributionFrequency { get; set; }
    }

    public class ProductRate
    {
        public Product Product { get; set; }

        public MembershipClass MembershipClass { get; set; }
    }

    /// <summary>A cover product of the fund, such as a hospital and extras package.</summary>
    public class Product
    {
        public string ProductCode { get; set; }

        public string Name { get; set; }
    }

    /// <summary>Who a membership covers: single, couple, family and so on.</summary>
    public class MembershipClass
    {
        public string Code { get; set; }

        public string Description { get; set; }
    }

    /// <summary>The last premium payment the fund received.</summary>
    public class LastPayment
    {
        public decimal Amount { get; set; }

        public DateTime Date { get; set; }

        public bool IsValid() => Amount > 0 && Date != default;

        public override string ToString() => ToString("dd MMM yyyy");

        /// <summary>The amount and the date in the given format, e.g. "$152.40 on 1 Dec 2026".</summary>
        public string ToString(string dateFormat) =>
            $"${Amount.ToString("#,##0.00", CultureInfo.InvariantCulture)} on {Date.ToString(dateFormat, CultureInfo.InvariantCulture)}";
    }
}
