/*
 * Asks whether an adult dependant who is not studying stays on family cover. Staying carries the
 * shared details on to the date page, and ending goes to the transfer question with only the
 * person.
 */
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>Whether to keep an adult dependant who is not studying on family cover, or end their cover.</summary>
    public class DependantFamilyCoverViewModel : DependantFlowViewModel
    {
        public DependantFamilyCoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ReviewFamilyCover;
            ContinueFamilyCoverCommand = new MvxAsyncCommand(() => GoTo<DependantFamilyCoverDateViewModel>());
            // Only the Person is passed, because the transfer question page takes a Person rather
            // than the family cover details.
            EndCoverCommand = new MvxAsyncCommand(() => NavigationService.Navigate(typeof(DependantTransferCoverViewModel), Person));
        }

        /// <summary>
        /// Uses the HTML-encoded name from the base class, while the subtext below uses the raw
        /// name together with the fund's maximum dependant age.
        /// </summary>
        public string BodyLabel => string.Format(Resources.FamilyCoverQuestion, GivenName);

        public string SubtextLabel => string.Format(Resources.FamilyCoverQuestionDetails, Person?.GivenName, Details.Rules.MaxDependentAge);

        public IMvxAsyncCommand ContinueFamilyCoverCommand { get; }

        public IMvxAsyncCommand EndCoverCommand { get; }
    }
}
