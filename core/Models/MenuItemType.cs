namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>The entries of the app's menu.</summary>
    public enum MenuItemType
    {
        Home,
        /// <summary>The group of the membership's own pages.</summary>
        Membership,
        ViewPolicy,
        ViewMembers,
        ChangeCover,
        Benefits,
        EditContactDetails,
        CommunicationsPreferences,
        RequestCard,
        DigitalCard,
        ContributionAccounts,
        BenefitAccount,
        Claims,
        AddClaim,
        SubmitDocuments,
        Inbox,
        Payment,
        RebateDeclaration,
        TaxStatements,
        ChangePassword,
        /// <summary>The group of help and contact pages.</summary>
        Help,
        HelpAndFaqs,
        Contact,
        BookAnAppointment,
        Feedback,
        TermsAndConditions,
        SignOut,
    }
}
