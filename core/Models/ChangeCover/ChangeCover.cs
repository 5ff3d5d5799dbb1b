using System.ComponentModel;

namespace Fusion.MobileHealthFund.Core.Models.ChangeCover
{
    /// <summary>How often a premium is paid.</summary>
    public enum PremiumFrequency
    {
        [Description("Per week")] Week,
        [Description("Per fortnight")] Fortnight,
        [Description("Per month")] Month,
        [Description("Per quarter")] Quarter,
        [Description("Per half year")] HalfYear,
        [Description("Per year")] Year,
    }

    /// <summary>A hospital cover the fund offers, in one product for each excess the member may choose.</summary>
    public class HospitalProductGroup
    {
        public string GroupId { get; set; }

        public string GroupName { get; set; }

        public string Description { get; set; }

        /// <summary>The product's information document.</summary>
        public string Webpage { get; set; }

        /// <summary>How many clinical categories there are in all.</summary>
        public int MaxServices { get; set; }

        public List<ClinicalCategory> IncludedCategories { get; set; } = new List<ClinicalCategory>();

        public List<ClinicalCategory> RestrictedCategories { get; set; } = new List<ClinicalCategory>();

        public List<ClinicalCategory> ExcludedCategories { get; set; } = new List<ClinicalCategory>();

        public List<HospitalProduct> Products { get; set; } = new List<HospitalProduct>();

        public bool HasSelectedHospitalCover(string hospitalCode) => Products.Any(product => product.HospitalCode == hospitalCode);
    }

    /// <summary>A hospital product at one excess, priced for the membership.</summary>
    public class HospitalProduct
    {
        public string HospitalCode { get; set; }

        public string ExcessString { get; set; }

        /// <summary>The premium each period after the government rebate.</summary>
        public decimal NetAmount { get; set; }

        public PremiumFrequency Frequency { get; set; }

        /// <summary>The membership holds this product now.</summary>
        public bool IsCurrent { get; set; }

        /// <summary>The fund still offers this product.</summary>
        public bool IsActive { get; set; }
    }

    /// <summary>An extras cover the fund offers, priced for the membership.</summary>
    public class ExtrasProduct
    {
        public string ExtrasCode { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Webpage { get; set; }

        /// <summary>How many kinds of extras service there are in all.</summary>
        public int MaxServices { get; set; }

        public List<ExtrasOptions> IncludedExtrasOptions { get; set; } = new List<ExtrasOptions>();

        public decimal NetAmount { get; set; }

        public PremiumFrequency Frequency { get; set; }

        public bool IsCurrent { get; set; }

        public bool IsActive { get; set; }
    }

    /// <summary>A kind of extras service a product pays for.</summary>
    public class ExtrasOptions
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }

    /// <summary>The products the fund offers the membership, priced for the answers the member gave.</summary>
    public class CoverOffer
    {
        public List<HospitalProductGroup> HospitalGroups { get; set; } = new List<HospitalProductGroup>();

        public List<ExtrasProduct> ExtrasProducts { get; set; } = new List<ExtrasProduct>();
    }

    /// <summary>A change to the products the membership holds; a null code drops that kind of cover.</summary>
    public record CoverChangeRequest(string HospitalCode, string ExtrasCode, DateTime EffectiveDate, bool HasHeldHospitalCover, int? IncomeTier);
}
