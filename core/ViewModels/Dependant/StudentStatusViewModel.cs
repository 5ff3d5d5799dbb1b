/*
 * Asks whether the dependant studies full time. A yes passes the shared details to the student
 * declaration, and a no passes them to the family cover question.
 */
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>Whether the dependant studies full time: a student declares it, others go on to family cover.</summary>
    public class StudentStatusViewModel : DependantFlowViewModel
    {
        public StudentStatusViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ReviewCoverOptions;
            StudentDeclarationCommand = new MvxAsyncCommand(() => GoTo<StudentDeclarationViewModel>());
            NotStudentCommand = new MvxAsyncCommand(() => GoTo<DependantFamilyCoverViewModel>());
        }

        public string Heading => string.Format(Resources.StudentStatusHeading, GivenName);

        /// <summary>
        /// Reads the maximum dependant age from Details.Rules, which FindDependantToReview loads
        /// together with the person when the flow opens without details.
        /// </summary>
        public string Description => string.Format(Resources.StudentStatusDescription, Details.Rules.MaxDependentAge);

        /// <summary>
        /// The yes button's wording depends on whether the fund already records the dependant as a
        /// student. When there is no person, the full-time wording is used.
        /// </summary>
        public string StudentButtonText => Person?.IsStudent == true ? Resources.YesTheyAreStillStudying : Resources.YesTheyAreStudyingFullTime;

        public IMvxAsyncCommand StudentDeclarationCommand { get; }

        public IMvxAsyncCommand NotStudentCommand { get; }
    }
}
