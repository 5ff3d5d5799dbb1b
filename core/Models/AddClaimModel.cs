namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>A claim the member sends in with photos of the receipts, built up over the add claim pages.</summary>
    public class AddClaimModel
    {
        public string MembershipIdString { get; set; }

        /// <summary>The signed-in person, who makes the claim.</summary>
        public int PersonId { get; set; }

        /// <summary>Whether someone not on the membership paid for the service; null when not asked.</summary>
        public bool? IsThirdPartyClaim { get; set; }

        /// <summary>The receipts.</summary>
        public List<FileModel> Images { get; set; } = new List<FileModel>();

        public string Reference { get; set; }

        /// <summary>Where the claim's receipt is emailed.</summary>
        public string EmailAddress { get; set; }
    }

    /// <summary>The fund's answer to a claim sent in.</summary>
    public class ClaimAddPhotoResponse
    {
        public string ClaimId { get; set; }

        /// <summary>The business days the fund takes to process it.</summary>
        public int NumberOfDays { get; set; }
    }
}
