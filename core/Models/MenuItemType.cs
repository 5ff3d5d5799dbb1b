namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>The entries of the app's menu.</summary>
    public enum MenuItemType
    {
        Home,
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
        HelpAndFaqs,
        Contact,
        Feedback,
        TermsAndConditions,
        SignOut,
    }
}
