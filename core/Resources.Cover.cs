/*
 * Provides the texts of the cover pages. Plain messages sit beside composite format strings. Those
 * with a specifier such as {0:d MMMM yyyy} are written for a DateTime argument and format it
 * themselves, while a bare {0} takes whatever value the caller supplies.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>
    /// The texts of the policy, members, cover, benefits and update cover pages: those the pages read
    /// through GenericMessages that Resources.cs lacked, and those only their view models show.
    /// </summary>
    public static partial class Resources
    {
        public static string AboutYou { get; } = "About you";
        public static string BenefitLimitsSubtitle { get; } = "Your extras limits this year";
        public static string CallbackRequested { get; } = "Thanks, we'll call you within two business days.";
        /// <summary>
        /// The phone number is literal text and is changed only here.
        /// </summary>
        public static string ChangeCoverHelpText { get; } = "Not sure which cover suits you? Call us on 1300 000 000 and we'll help you choose.";
        public static string ChangeCoverSubtitle { get; } = "What cover would you like?";
        public static string ChooseExtrasCoverSubtitle { get; } = "Choose your extras cover";
        public static string ChooseHospitalCoverSubtitle { get; } = "Choose your hospital cover";
        public static string Confirm { get; } = "Confirm";
        /// <summary>
        /// Short month pattern: the day without a leading zero, an abbreviated month and a
        /// four-digit year. Month names come from the culture used for formatting, which is the
        /// current one unless the caller passes another.
        /// </summary>
        public static string CoverExpiresDateText { get; } = "Cover ends {0:d MMM yyyy}";
        public static string CoverSearchTitle { get; } = "Am I covered?";
        /// <summary>
        /// With no specifier it takes text as given: Plan.ContributionText's example would read
        /// "Currently $152.40 per fortnight".
        /// </summary>
        public static string CurrentPremium { get; } = "Currently {0}";
        public static string Dependant { get; } = "Dependant";
        public static string EnterStartDateSubtitle { get; } = "When would you like your new cover to start?";
        /// <summary>
        /// The included, restricted and excluded descriptions explain three states a treatment can
        /// be in, and each is a property of its own.
        /// </summary>
        public static string ExcludedDescription { get; } = "You're not covered for these treatments, and you pay for them yourself.";
        public static string ExtrasCoverHelpText { get; } = "Limits and waiting periods apply. See each product's information for the details.";
        public static string HospitalCoverHelpText { get; } = "Choose an excess for the cover you want. A higher excess means a lower premium.";
        public static string IncludedDescription { get; } = "You're covered for these treatments as a private patient in a private or public hospital.";
        public static string IsPrivateText { get; } = "This person keeps their details private.";
        public static string MemberSuspended { get; } = "Cover suspended";
        public static string Partner { get; } = "Partner";
        public static string PleaseAcceptTheDeclaration { get; } = "Please read and accept the declaration to continue.";
        public static string PleaseChooseAnExtrasCover { get; } = "Please choose an extras cover.";
        public static string PleaseChooseAHospitalCover { get; } = "Please choose a hospital cover.";
        public static string RestrictedDescription { get; } = "You're covered for these treatments only as a private patient in a shared ward of a public hospital.";
        /// <summary>
        /// Same wording as AddPeopleReviewSubtitle, but a separate property.
        /// </summary>
        public static string ReviewYourNewCover { get; } = "Review your new cover";
        /// <summary>
        /// Takes two dates, the earliest then the latest, both in the long month pattern;
        /// String.Format throws FormatException if only one is passed.
        /// </summary>
        public static string StartDateOutOfRange { get; } = "Please choose a start date between {0:d MMMM yyyy} and {1:d MMMM yyyy}.";
        public static string StudentDeclarationDue { get; } = "Student declaration due";
        public static string StudentDependant { get; } = "Student dependant";
        public static string UpdateCover { get; } = "Update your cover";
        public static string UpdateCoverArrears { get; } = "Your premiums are behind. Please pay what's owing to keep your cover.";
        public static string UpdateCoverErrorTitle { get; } = "We couldn't update your cover";
        public static string UpdateCoverReviewInfo { get; } = "Waiting periods apply to any treatment your new cover includes that your current cover doesn't.";
        /// <summary>
        /// Takes the start date as {0} in the long month pattern, whereas
        /// UpdateCoverSuccessSubTitle has no placeholder; by their wording, one is for a later
        /// start and the other for a start today.
        /// </summary>
        public static string UpdateCoverSuccessDelayedSubTitle { get; } = "Your new cover starts on {0:d MMMM yyyy}. We'll send you the details of your new premium.";
        public static string UpdateCoverSuccessSubTitle { get; } = "Your new cover starts today.";
        public static string UpdateCoverSuccessTitle { get; } = "Your cover has been updated";
        public static string ViewExtraProductDescription { get; } = "View extras product description";
        public static string YourCoverHasBeenSuccessfullyUpdated { get; } = "Your cover has been successfully updated.";
    }
}
