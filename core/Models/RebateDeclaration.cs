using System.Globalization;
using System.Net;
using System.Text.Json.Serialization;

namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>What the fund holds about the membership's Australian Government Rebate.</summary>
    public class RebateDeclarationDetails
    {
        public string FundName { get; set; }

        public string MembershipId { get; set; }

        public bool IsRegistered { get; set; }

        /// <summary>Whether the member may register or change the rebate here rather than by contacting the fund.</summary>
        public bool CanUpdateOnline { get; set; }

        public int? TierId { get; set; }

        public DateTime? DatePremiumReductionToCommence { get; set; }

        public RebateDeclarationPerson PolicyHolder { get; set; }

        public RebatePhoneNumber PhoneNumber { get; set; }

        public Address HomeAddress { get; set; }

        public Address PostalAddress { get; set; }

        public RebateMedicareDetails MedicareDetails { get; set; }

        /// <summary>The other people the policy covers.</summary>
        public List<RebateDeclarationPerson> OtherPeople { get; set; } = new List<RebateDeclarationPerson>();

        /// <summary>The income tiers this membership chooses from.</summary>
        [JsonIgnore]
        public RebateIncomeDetails IncomeDetails => RebateIncomeDetails.For(this, DateTime.Today);
    }

    /// <summary>A rebate declaration as the member builds it over the flow's pages.</summary>
    public class RebateDeclaration
    {
        [JsonIgnore]
        public RebateDeclarationDetails Details { get; set; } = new RebateDeclarationDetails();

        public RebateDeclarationPerson PolicyHolder { get; set; }

        public RebatePhoneNumber PhoneNumber { get; set; }

        public Address HomeAddress { get; set; }

        /// <summary>Null when it is the same as the home address.</summary>
        public Address PostalAddress { get; set; }

        public DateTime? DatePremiumReductionToCommence { get; set; }

        public RebateMedicareDetails MedicareDetails { get; set; }

        public int? TierId { get; set; }

        public List<RebateDeclarationPerson> OtherPeople { get; set; }
    }

    /// <summary>A person named in a rebate declaration, and what is wrong with their details.</summary>
    public class RebateDeclarationPerson
    {
        /// <summary>A dependant child is younger than this.</summary>
        public const int DependantChildAgeLimit = 25;

        public string GivenName { get; set; }

        public string Surname { get; set; }

        public DateTime? DateOfBirth { get; set; }

        /// <summary>A name of the Gender enum.</summary>
        public string Gender { get; set; }

        public bool IsDependant { get; set; }

        public string FullName => string.Join(" ", new[] { GivenName, Surname }.Where(part => !string.IsNullOrWhiteSpace(part)));

        public string Name => FullName;

        [JsonIgnore] public string GivenNameErrorText { get; set; }
        [JsonIgnore] public string SurnameErrorText { get; set; }
        [JsonIgnore] public string DateOfBirthErrorText { get; set; }
        [JsonIgnore] public string GenderErrorText { get; set; }

        public RebateDeclarationPerson Copy() => (RebateDeclarationPerson)MemberwiseClone();

        /// <summary>Sets the error texts: names, a date of birth before today and a gender are needed, and a dependant child must be under the age limit.</summary>
        public bool Validate(DateTime today)
        {
            GivenNameErrorText = string.IsNullOrWhiteSpace(GivenName) ? Resources.RebateGivenNameRequired : null;
            SurnameErrorText = string.IsNullOrWhiteSpace(Surname) ? Resources.RebateSurnameRequired : null;
            DateOfBirthErrorText = DateOfBirth == null || DateOfBirth.Value.Date >= today.Date ? Resources.RebateDateOfBirthRequired
                : IsDependant && DateOfBirth.Value.Date <= today.Date.AddYears(-DependantChildAgeLimit) ? string.Format(Resources.RebateDependantChildTooOld, DependantChildAgeLimit)
                : null;
            GenderErrorText = Enum.TryParse<Gender>(Gender, out _) ? null : Resources.RebateGenderRequired;
            return GivenNameErrorText == null && SurnameErrorText == null && DateOfBirthErrorText == null && GenderErrorText == null;
        }
    }

    public class RebatePhoneNumber
    {
        public string Number { get; set; }
    }

    /// <summary>A Medicare card as a rebate declaration names it.</summary>
    public class RebateMedicareDetails
    {
        public string CardNumber { get; set; }

        /// <summary>The person's number on the card, 1 to 9.</summary>
        public int? ReferenceNumber { get; set; }

        public string Name { get; set; }

        /// <summary>MM/YYYY.</summary>
        public string ExpiryDate { get; set; }

        public string CardColour { get; set; }

        public string FormattedWeb => string.Join("<br/>", new[] { $"{CardNumber} ({ReferenceNumber})", Name, ExpiryDate }.Select(WebUtility.HtmlEncode));
    }

    /// <summary>An income tier and the rebate it gives.</summary>
    public class RebateTier
    {
        public int TierId { get; set; }

        public string Title { get; set; }

        /// <summary>The income range and the rebate, e.g. "$101,001 to $118,000: 16.192% rebate".</summary>
        public string Description { get; set; }

        public decimal RebatePercentage { get; set; }

        public string Formatted => $"{Title} ({Description})";
    }

    /// <summary>
    /// The income tiers for a membership: single thresholds for one person, family thresholds
    /// (higher by $1,500 for each dependant child after the first) for more, and the rebate of each
    /// tier by the age of the oldest person covered.
    /// </summary>
    public class RebateIncomeDetails
    {
        private static readonly decimal[] SingleThresholds = { 101000, 118000, 158000 };
        private static readonly decimal[] FamilyThresholds = { 202000, 236000, 316000 };
        private const decimal FamilyThresholdPerExtraChild = 1500;

        /// <summary>Rebate percentages by tier: under 65, 65 to 69, and 70 or over.</summary>
        private static readonly decimal[][] Rebates =
        {
            new[] { 24.288m, 16.192m, 8.095m, 0m },
            new[] { 28.337m, 20.240m, 12.143m, 0m },
            new[] { 32.385m, 24.288m, 16.192m, 0m },
        };

        private static readonly string[] TierTitles = { "Base tier", "Tier 1", "Tier 2", "Tier 3" };

        /// <summary>"Single" or "Family".</summary>
        public string IncomeType { get; set; }

        public List<RebateTier> Tiers { get; set; } = new List<RebateTier>();

        public static RebateIncomeDetails For(RebateDeclarationDetails details, DateTime today)
        {
            var others = details.OtherPeople ?? new List<RebateDeclarationPerson>();
            var isFamily = others.Count > 0;
            var extraChildren = Math.Max(0, others.Count(person => person.IsDependant) - 1);
            var thresholds = isFamily ? FamilyThresholds.Select(t => t + extraChildren * FamilyThresholdPerExtraChild).ToArray() : SingleThresholds;
            var oldest = others.Append(details.PolicyHolder).Where(person => person?.DateOfBirth != null).Select(person => person.DateOfBirth.Value).DefaultIfEmpty(today).Min();
            var age = ViewModels.DashboardViewModel.AgeOn(oldest, today);
            var rebates = Rebates[age >= 70 ? 2 : age >= 65 ? 1 : 0];

            static string Money(decimal amount) => amount.ToString("$#,##0", CultureInfo.InvariantCulture);
            var ranges = new[]
            {
                $"{Money(thresholds[0])} or less",
                $"{Money(thresholds[0] + 1)} to {Money(thresholds[1])}",
                $"{Money(thresholds[1] + 1)} to {Money(thresholds[2])}",
                $"{Money(thresholds[2] + 1)} or more",
            };
            return new RebateIncomeDetails
            {
                IncomeType = isFamily ? "Family" : "Single",
                Tiers = Enumerable.Range(0, 4).Select(i => new RebateTier
                {
                    TierId = i,
                    Title = TierTitles[i],
                    RebatePercentage = rebates[i],
                    Description = $"{ranges[i]}: {rebates[i].ToString("0.###", CultureInfo.InvariantCulture)}% rebate",
                }).ToList(),
            };
        }
    }
}
