using System.Globalization;
using Fusion.MobileHealthFund.Core.Helpers;
using System.Text.Json.Serialization;

namespace Fusion.MobileHealthFund.Core.Models.AddPeople
{
    /// <summary>
    /// Who is being added, the answer to the relationship question. A newborn is the default: it
    /// is the one type with no previous fund to transfer from.
    /// </summary>
    public enum AddPeopleType
    {
        NewBorn,
        SpousePartner,
        Dependant,
    }

    /// <summary>The colours a Medicare card comes in.</summary>
    public enum MedicareCardColor
    {
        Green,
        Blue,
        Yellow,
    }

    /// <summary>The relationship question's options: their icons, texts and radio values.</summary>
    public static class AddPeopleTypeHelper
    {
        public static string GetAddPeopleIcon(AddPeopleType type) => type switch
        {
            AddPeopleType.SpousePartner => "button_icon_partner",
            AddPeopleType.Dependant => "button_icon_dependant",
            _ => "button_icon_newborn",
        };

        public static string GetValue(AddPeopleType type) => type.ToString();

        public static AddPeopleType GetAddPeopleType(string value) => Enum.Parse<AddPeopleType>(value);

        public static string GetString(AddPeopleType type, int maximumNewbornAgeMonths, int maxDependentAge) => type switch
        {
            AddPeopleType.SpousePartner => Resources.AddPeopleSpousePartnerOption,
            AddPeopleType.Dependant => string.Format(Resources.AddPeopleDependantOption, maxDependentAge),
            _ => string.Format(Resources.AddPeopleNewBornOption, maximumNewbornAgeMonths),
        };
    }

    /// <summary>The fund's rules for the people a membership may cover.</summary>
    public class AddPeopleRules
    {
        /// <summary>A newborn is younger than this many months.</summary>
        public int MaximumNewbornAgeMonths { get; set; }

        /// <summary>A dependant is younger than this.</summary>
        public int MaxDependentAge { get; set; }

        /// <summary>How many days ahead new cover may start.</summary>
        public int MaxCoverStartDays { get; set; }
    }

    /// <summary>A person being added to the membership, as the add people pages enter them.</summary>
    public class AddMembershipPeoplePerson
    {
        private static readonly string[] Titles = { "Mr", "Mrs", "Ms", "Miss", "Mx", "Dr", "Master" };
        private static readonly string[] HealthFunds = { "Bupa", "HCF", "Medibank", "nib", "Other" };

        public AddPeopleType AddPeopleType { get; set; }

        /// <summary>False for the people already on the membership, listed beside the new ones.</summary>
        public bool IsNew { get; set; } = true;

        public string RelationshipTypeText { get; set; }
        public string GenderText { get; set; }
        public string TitleText { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public DateTime? BirthDate { get; set; }
        public string EmailAddress { get; set; }
        public string MobileNumber { get; set; }

        /// <summary>The day their cover starts.</summary>
        public DateTime? EffectiveDate { get; set; }

        public bool HaveMedicare { get; set; }
        public bool IsRebateApplicant { get; set; }
        public bool TransferringHealthFund { get; set; }
        public bool IsStudent { get; set; }
        public string StudentDeclarationInstitution { get; set; }
        public string StudentYearText { get; set; }
        public string MedicareCardNumber { get; set; }
        public string MedicareCardReferenceNumber { get; set; }

        /// <summary>MM/YYYY.</summary>
        public string MedicareExpiryDate { get; set; }
        public string MedicareCardColor { get; set; }
        public string MedicareCardMemberName { get; set; }
        public string PreviousHealthFundText { get; set; }
        public string PreviousHealthFundMemberNumber { get; set; }

        /// <summary>A card of their own is sent to partners and to dependants of 18 or more.</summary>
        public bool CardRequested { get; set; }

        [JsonIgnore]
        public List<ISelectableItem> SelectableRelationships => (AddPeopleType switch
        {
            AddPeopleType.SpousePartner => new[] { "Spouse", "De facto partner" },
            AddPeopleType.Dependant => new[] { "Son", "Daughter", "Stepchild", "Other dependant" },
            _ => new[] { "Son", "Daughter" },
        }).Select(name => (ISelectableItem)new SelectableItem { Name = name }).ToList();

        [JsonIgnore]
        public List<ISelectableItem> SelectableTitles => Titles.Select(name => (ISelectableItem)new SelectableItem { Name = name }).ToList();

        [JsonIgnore]
        public List<ISelectableItem> SelectableHealthFunds => HealthFunds.Select(name => (ISelectableItem)new SelectableItem { Name = name }).ToList();

        /// <summary>How the person is covered, as their card shows it.</summary>
        [JsonIgnore]
        public string StatusFE => AddPeopleType switch
        {
            AddPeopleType.SpousePartner => Resources.AddPeoplePartnerStatus,
            AddPeopleType.Dependant => IsStudent ? Resources.AddPeopleStudentDependantStatus : Resources.AddPeopleDependantStatus,
            _ => Resources.AddPeopleNewBornStatus,
        };

        [JsonIgnore]
        public string MedicareCardNumberText => HaveMedicare ? $"{MedicareCardNumber} {MedicareCardReferenceNumber}".Trim() : Resources.AddPeopleNotProvided;

        /// <summary>The fund they are leaving, when they are transferring.</summary>
        [JsonIgnore]
        public string PreviousHealthFundCoverName => TransferringHealthFund ? PreviousHealthFundText : null;

        /// <summary>Whole years of age today, once the birth date is known.</summary>
        [JsonIgnore]
        public int? Age => BirthDate?.ToAge();

        [JsonIgnore]
        public bool ShowAddtionalPremiumMessageForSpouses => AddPeopleType == AddPeopleType.SpousePartner && Age > 31;

        public string GetFullName() => string.Join(" ", new[] { GivenName, MiddleName, Surname }.Where(part => !string.IsNullOrWhiteSpace(part)));
    }

    /// <summary>The cover from one date on: the people it covers, its class and its premium.</summary>
    public class AddMembershipPeopleCoverDetail
    {
        public DateTime EffectiveDate { get; set; }

        public List<AddMembershipPeoplePerson> People { get; set; } = new List<AddMembershipPeoplePerson>();

        public string MembershipClassName { get; set; }

        public decimal? Premium { get; set; }

        public string GetEffectiveDateString() => string.Format(Resources.AddPeopleCoverFrom, EffectiveDate.ToString("d MMMM yyyy", CultureInfo.InvariantCulture));

        public string GetPremiumString() => Premium?.ToString("$#,##0.00", CultureInfo.InvariantCulture);

        /// <summary>The membership class that covers this many adults and dependants.</summary>
        public static string ClassName(int adults, int dependants) =>
            dependants == 0 ? (adults > 1 ? "Couple" : "Single") : (adults > 1 ? "Family" : "Single parent family");
    }

    /// <summary>
    /// The add people flow: the people entered so far, the one on the page now, and what the
    /// review asks; the pages hand it on to each other and the review submits it.
    /// </summary>
    public class AddMembershipPeopleRequest
    {
        public List<AddMembershipPeoplePerson> People { get; set; } = new List<AddMembershipPeoplePerson>();

        public bool? AllMembersEligibleForMedicare { get; set; }

        /// <summary>The people already on the membership who want a new card.</summary>
        public List<int> MembersRequestingCards { get; set; } = new List<int>();

        [JsonIgnore]
        public AddMembershipPeoplePerson NewPerson { get; set; } = new AddMembershipPeoplePerson();

        /// <summary>Null until the flow has loaded them.</summary>
        [JsonIgnore]
        public AddPeopleRules Rules { get; set; }
    }
}
