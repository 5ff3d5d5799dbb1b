using Fusion.MobileHealthFund.Core.Models.AddPeople;

namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>
    /// A dependant whose cover is being reviewed and what the member asks for them, handed from
    /// page to page of the dependant cover flow.
    /// </summary>
    public class FamilyCoverDetails
    {
        public Person Person { get; set; }

        /// <summary>The fund's age limits and how far ahead cover may start.</summary>
        public AddPeopleRules Rules { get; set; } = new AddPeopleRules();

        /// <summary>The membership's cover, loaded before the summary.</summary>
        public Plan Plan { get; set; }

        public Person PolicyHolder { get; set; }

        /// <summary>The day continued family cover starts.</summary>
        public DateTime? CoverStartDate { get; set; }

        public string CoverStartDateString => CoverStartDate?.ToString("d MMMM yyyy");

        /// <summary>Whether ending cover was chosen on the coverage page itself, not after the family cover question.</summary>
        public bool DirectFromCoveragePage { get; set; }
    }
}
