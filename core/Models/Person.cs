namespace Fusion.MobileHealthFund.Core.Models
{
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }

    /// <summary>Something a member picks from a list, such as a person.</summary>
    public interface ISelectableItem
    {
        string Name { get; }
    }

    /// <summary>A person covered by a membership.</summary>
    public class Person : ISelectableItem
    {
        public int PersonId { get; set; }

        public string GivenName { get; set; }

        public string MiddleName { get; set; }

        public string Surname { get; set; }

        public Gender Gender { get; set; }

        public DateTime BirthDate { get; set; }

        public DateTime JoinDate { get; set; }

        /// <summary>"Policy holder", "Partner", "Dependant" and so on.</summary>
        public string RelationshipTypeText { get; set; }

        public bool IsPolicyHolder { get; set; }

        public bool IsPartner { get; set; }

        public bool IsDependant { get; set; }

        public bool IsStudent { get; set; }

        public string EmailAddress { get; set; }

        public string MobileNumber { get; set; }

        /// <summary>A person who keeps their details from the rest of the membership.</summary>
        public bool IsPrivate { get; set; }

        /// <summary>Whether the signed-in member may act for this person.</summary>
        public bool CanManageMember { get; set; }

        public string FullName => string.Join(" ", new[] { GivenName, Surname }.Where(part => !string.IsNullOrWhiteSpace(part)));

        public string Name => FullName;

        public CoverStatus Status { get; set; }

        /// <summary>When the person's cover on the membership ends, if it is set to end.</summary>
        public DateTime? DateCoverExpires { get; set; }

        public bool ShowCoverExpires => DateCoverExpires != null;

        /// <summary>A student dependant whose yearly student declaration is due.</summary>
        public bool ShowStudentDeclarationRenewal { get; set; }

        /// <summary>Whether the member has chosen to order this person a membership card.</summary>
        public bool RequestCard { get; set; }
    }
}
