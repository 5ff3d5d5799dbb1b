namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>
    /// A request to move a dependant to a cover policy of their own, built up page by page and
    /// sent from the summary.
    /// </summary>
    public class TransferCoverDetails
    {
        /// <summary>The dependant who is transferring.</summary>
        public Person Person { get; set; }

        public string PhoneNumber { get; set; }

        public string Email { get; set; }

        public Address Address { get; set; }

        public string CoverType { get; set; }

        public DateTime? CoverStartDate { get; set; }

        /// <summary>Consent for the fund to contact the dependant, given on the summary.</summary>
        public bool HasConsent { get; set; }

        /// <summary>
        /// True when the flow began with the transfer itself; false when it began on the page that
        /// also offers to end the dependant's cover.
        /// </summary>
        public bool ShowTransfer { get; set; } = true;

        public string EmailOrEmpty => string.IsNullOrWhiteSpace(Email) ? Resources.EmptyIndicator : Email;

        public string CoverTypeOrEmpty => string.IsNullOrWhiteSpace(CoverType) ? Resources.EmptyIndicator : CoverType;
    }
}
