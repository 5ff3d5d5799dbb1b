/*
 * Supplies the texts the add people flow shows: the options for who is being added, its page
 * subtitles, a message for each field check, status labels for the summary, and the success page.
 * Several are composite format strings. String.Format throws FormatException when it gets fewer
 * arguments than the highest placeholder needs, so each caller must pass a value for every
 * placeholder.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts of the add people pages' view models.</summary>
    public static partial class Resources
    {
        public static string AddPeopleTitle { get; } = "Add people";
        public static string AddPeopleWhoAreYouAdding { get; } = "Who are you adding to your membership?";
        public static string AddPeopleSpousePartnerOption { get; } = "My spouse or partner";
        /// <summary>
        /// These two options take their limits as {0}, a number of years and a number of months by
        /// their wording; the text itself holds no age.
        /// </summary>
        public static string AddPeopleDependantOption { get; } = "A child or dependant under {0}";
        public static string AddPeopleNewBornOption { get; } = "A newborn under {0} months";
        public static string AddPeopleSomeoneElseHelp { get; } = "Want to add someone else, such as a parent? Please contact us.";
        public static string AddPeopleSpousePartnerSubtitle { get; } = "Your spouse or partner's details";
        public static string AddPeopleDependantSubtitle { get; } = "Your dependant's details";
        public static string AddPeopleNewBornSubtitle { get; } = "Your newborn's details";
        public static string AddPeopleStudentDeclarationSubtitle { get; } = "Student declaration";
        public static string AddPeoplePreviousFundSubtitle { get; } = "Previous health fund";
        public static string AddPeopleSummarySubtitle { get; } = "People you're adding";
        public static string AddPeopleReviewSubtitle { get; } = "Review your new cover";
        public static string AddPeopleRelationshipRequired { get; } = "Please choose their relationship to you.";
        public static string AddPeopleGenderRequired { get; } = "Please choose their gender.";
        public static string AddPeopleTitleRequired { get; } = "Please choose their title.";
        public static string AddPeopleFirstNameRequired { get; } = "Please enter their first name.";
        public static string AddPeopleLastNameRequired { get; } = "Please enter their last name.";
        /// <summary>
        /// Same wording as ContactDetailsEmailInvalid but a separate property, so changing one
        /// leaves the other as it was.
        /// </summary>
        public static string AddPeopleEmailInvalid { get; } = "Please enter a valid email address.";
        public static string AddPeoplePhoneInvalid { get; } = "Please enter a valid Australian phone number.";
        public static string AddPeopleDateOfBirthRequired { get; } = "Please enter their date of birth.";
        /// <summary>
        /// Reads "under {0}" like AddPeopleDependantOption, so the two agree only when given the
        /// same value.
        /// </summary>
        public static string AddPeopleDependantTooOld { get; } = "Dependants must be under {0}.";
        public static string AddPeopleCoverStartRequired { get; } = "Please enter the date their cover starts.";
        /// <summary>
        /// Takes two values, the first and the last allowed start, as {0} then {1}; passed the
        /// other way round, the range reads backwards.
        /// </summary>
        public static string AddPeopleCoverStartRange { get; } = "Cover must start from {0} to {1}.";
        public static string AddPeopleMedicareNumberInvalid { get; } = "Please enter the 10-digit number on the Medicare card.";
        /// <summary>
        /// The 1 to 9 range matches RebateMedicareDetails.ReferenceNumber's summary, and the
        /// MM/YYYY in the next message matches its ExpiryDate; the 10 digits above are likewise
        /// literal text.
        /// </summary>
        public static string AddPeopleMedicareReferenceInvalid { get; } = "Please enter the number from 1 to 9 beside their name on the card.";
        public static string AddPeopleMedicareExpiryInvalid { get; } = "Please enter the card's expiry date as MM/YYYY.";
        public static string AddPeopleMedicareExpired { get; } = "This Medicare card has expired.";
        public static string AddPeopleMedicareColourRequired { get; } = "Please choose the card's colour.";
        public static string AddPeopleMedicareNameRequired { get; } = "Please enter the name as it appears on the card.";
        public static string AddPeoplePreviousFundRequired { get; } = "Please choose their previous fund.";
        public static string AddPeopleNobodyAdded { get; } = "Please add at least one person.";
        /// <summary>
        /// The four status labels for the summary list. "Partner", "Dependant" and "Student
        /// dependant" also exist as separate properties among the cover texts, and each is changed
        /// on its own.
        /// </summary>
        public static string AddPeoplePartnerStatus { get; } = "Partner";
        public static string AddPeopleDependantStatus { get; } = "Dependant";
        public static string AddPeopleStudentDependantStatus { get; } = "Student dependant";
        public static string AddPeopleNewBornStatus { get; } = "Newborn";
        public static string AddPeopleNotProvided { get; } = "Not provided";
        /// <summary>
        /// Upper case as literal text, with {0} placed after FROM.
        /// </summary>
        public static string AddPeopleCoverFrom { get; } = "FROM {0}";
        /// <summary>
        /// HTML with a class attribute whose quotes are escaped for the C# string, so whatever
        /// shows it must treat it as markup.
        /// </summary>
        public static string AddPeopleReviewContent { get; } = "<p class=\"font-subheadline\">Your new cover starts on the dates above. We'll write to you to confirm the changes.</p>";
        public static string AddPeoplePleaseConfirmEligibility { get; } = "Please tell us whether everyone is eligible for Medicare.";
        public static string AddPeopleSuccessTitle { get; } = "All done!";
        public static string AddPeopleSuccessSubtitle { get; } = "We've added the new people to your membership. Their cards are on the way.";
        /// <summary>
        /// These two take one value each, a date by their wording. With no format specifier, a
        /// DateTime passed straight in prints in its culture's general pattern, time of day
        /// included.
        /// </summary>
        public static string AddPeopleNextPayment { get; } = "Your next premium is due on {0}, and may change with your new cover.";
        public static string AddPeoplePremiumsInArrears { get; } = "Your premiums are paid to {0}. Please bring them up to date to keep everyone covered.";
        public static string StudentInstitutionRequired { get; } = "Please enter the school or institution.";
        public static string YouMustConfirmTheDeclaration { get; } = "You must confirm the declaration before proceeding.";
    }
}
