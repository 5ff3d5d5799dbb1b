using Fusion.MobileHealthFund.Core.Models.ChangeCover;

namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A kind of hospital treatment, such as heart surgery, that a hospital product covers or not.</summary>
    public class ClinicalCategory
    {
        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>What the category takes in, held as HTML.</summary>
        public string Description { get; set; }

        /// <summary>The member has asked for a call about cover for this category.</summary>
        public bool HasCallback { get; set; }
    }

    /// <summary>The membership's cover now; Hospital or Extras is null where it holds none.</summary>
    public class CurrentCover
    {
        /// <summary>The hospital product's group, with the member's product as its only product.</summary>
        public HospitalProductGroup Hospital { get; set; }

        public ExtrasProduct Extras { get; set; }

        /// <summary>What included, restricted and excluded mean, for the cover info dialog.</summary>
        public TextContent HospitalInfo { get; set; }

        public TextContent HospitalTermsAndConditions { get; set; }

        /// <summary>What the member has asked to be called about: "hospital", "extras", "review" or a category's code.</summary>
        public List<string> CallbackRequests { get; set; } = new List<string>();

        public HospitalProduct HospitalProduct => Hospital?.Products.FirstOrDefault();
    }

    /// <summary>What a member searched their cover for.</summary>
    public class CoverSearchResult
    {
        public string Keyword { get; set; }
    }

    /// <summary>Where a person's cover on the membership stands.</summary>
    public enum CoverStatus
    {
        Active,
        Suspended,
    }
}
