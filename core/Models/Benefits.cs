namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A kind of extras service the cover pays for, such as dental, and its limits.</summary>
    public class BenefitLimitSpeciality
    {
        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>A note on how the limits work, shown under them.</summary>
        public string Disclaimer { get; set; }

        public List<BenefitLimit> Limits { get; set; } = new List<BenefitLimit>();
    }

    /// <summary>How much of a yearly limit a person has used.</summary>
    public class BenefitLimit
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public int PersonId { get; set; }

        public decimal LimitAmount { get; set; }

        public decimal UsedAmount { get; set; }

        public decimal RemainingAmount => Math.Max(0, LimitAmount - UsedAmount);

        /// <summary>The share of the limit used, from 0 to 1.</summary>
        public double UsedFraction => LimitAmount <= 0 ? 0 : (double)Math.Min(1, UsedAmount / LimitAmount);
    }

    /// <summary>A block of the fund's promotional text with an image and a button.</summary>
    public class ContentBlock
    {
        public string Title { get; set; }

        public string Text { get; set; }

        /// <summary>An https image, or an asset path of the app; empty for the default image.</summary>
        public string Image { get; set; }

        public string ImageAltText { get; set; }

        public bool ImageOnLeft { get; set; }

        public string ButtonLabel { get; set; }

        public string Url { get; set; }
    }
}
