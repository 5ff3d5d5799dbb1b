/*
 * Supplies the texts of the dependant review pages: headings and descriptions that name the
 * dependant through {0}, with age limits, years and day counts given through further placeholders,
 * plus the messages for the student declaration and family cover checks. No age limit is literal
 * here, so the same text serves whatever limits the caller passes.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts of the dependant cover and student status pages' view models.</summary>
    public static partial class Resources
    {
        public static string DependantCoverageTitle { get; } = "Dependant cover";
        /// <summary>
        /// Wraps {0} in double asterisks, markdown bold, so the name shows in bold only where
        /// markdown is rendered.
        /// </summary>
        public static string DependantCoverageHeading { get; } = "**{0}**";
        /// <summary>
        /// Needs three arguments: {0} the name, {2} the age just reached and {1} the later age
        /// limit. {2} appears before {1}, so the caller passes values by index, not by the order in
        /// which they appear.
        /// </summary>
        public static string DependantCoverageReviewDescription { get; } = "{0} has turned {2}. Dependants who are not studying full time can stay on your cover with family cover until they turn {1}.";
        public static string DependantCoverageStudentDescription { get; } = "{0} is covered as a student dependant. Full-time students can stay on your cover until they turn {1}, with a student declaration each year.";
        /// <summary>
        /// Here {1} is the age reached, unlike the review description above, where that age is {2}.
        /// </summary>
        public static string DependantCoverageTransferDescription { get; } = "{0} has turned {1} and can no longer be covered as a dependant. They can transfer to a single cover policy of their own, or let their cover expire.";
        public static string DependantCoverageDependantDescription { get; } = "{0} is covered on your membership as a dependant.";
        public static string DependantCoverageCoveredDescription { get; } = "{0} is covered on your membership.";
        public static string DependantCoverageCallbackMessage { get; } = "Want to discuss their cover? [Contact us](contact)";
        public static string DependantCoverageNoDependant { get; } = "No dependant on your membership needs their cover reviewed.";
        public static string StudentStatusHeading { get; } = "Is {0} studying full time?";
        public static string StudentStatusDescription { get; } = "Full-time students can stay on your cover as dependants until they turn {0}.";
        public static string YesTheyAreStillStudying { get; } = "Yes, they are still studying";
        public static string YesTheyAreStudyingFullTime { get; } = "Yes, they are studying full time";
        public static string StudentDeclarationTitle { get; } = "Student declaration";
        public static string StudentDeclarationHeading { get; } = "Tell us about {0}'s studies";
        /// <summary>
        /// Two years as a range, the lowest first.
        /// </summary>
        public static string StudentYearConcludesInvalid { get; } = "Please enter the year study concludes, from {0} to {1}.";
        public static string StudentMustStudyFullTime { get; } = "Only full-time students can be covered as student dependants.";
        public static string StudentDeclarationSuccessMessage { get; } = "We've received {0}'s student declaration. They'll stay covered as a student dependant.";
        public static string FamilyCoverQuestion { get; } = "Would you like to continue family cover for {0}?";
        public static string FamilyCoverQuestionDetails { get; } = "Family cover keeps {0} on your membership until they turn {1}. Your premium may change.";
        public static string FamilyCoverStartRequired { get; } = "Please enter the date family cover starts.";
        public static string FamilyCoverStartInPast { get; } = "Family cover can't start in the past.";
        /// <summary>
        /// {0} is a count of days; of the other start checks, only FamilyCoverStartAfterAgeLimit
        /// takes values, the name as {0} and the age as {1}.
        /// </summary>
        public static string FamilyCoverStartTooLate { get; } = "Family cover must start within {0} days.";
        public static string FamilyCoverStartAfterAgeLimit { get; } = "Family cover must start before {0} turns {1}.";
        /// <summary>
        /// {0} is the name and {1} the start. {1} has no format specifier, so a DateTime passed
        /// straight in would read with its time of day as well.
        /// </summary>
        public static string FamilyCoverSuccessMessage { get; } = "We'll be in touch about continuing family cover for {0} from {1}.";
        public static string EndCoverHeading { get; } = "{0}'s cover will end";
        public static string EndCoverBody { get; } = "You've chosen not to continue {0}'s cover on your membership.";
        public static string EndCoverSubtext { get; } = "We'll write to you to confirm the date their cover ends. They can take out a policy of their own at any time.";
    }
}
