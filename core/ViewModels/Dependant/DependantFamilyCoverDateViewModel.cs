/*
 * Checks the chosen family cover start date against the fund's rules. When it passes, the plan and
 * policy holder are loaded into the shared details before the summary step opens.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>
    /// The day continued family cover starts: from today, within the days the fund allows, and
    /// before the dependant reaches the dependant age limit.
    /// </summary>
    public class DependantFamilyCoverDateViewModel : DependantFlowViewModel
    {
        public DependantFamilyCoverDateViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ReviewFamilyCover;
            NextCommand = new MvxAsyncCommand(Next);
        }

        public FamilyCoverDetails FamilyCoverDetails => Details;

        public string CoverStartDateErrorText { get; set; }

        public IMvxAsyncCommand NextCommand { get; }

        private async Task Next()
        {
            var date = Details.CoverStartDate;
            var latest = DateTime.Today.AddDays(Details.Rules.MaxCoverStartDays);
            var ageLimit = Person.BirthDate.AddYears(Details.Rules.MaxDependentAge);
            // The checks run in order and the first failure wins: missing, before today, later
            // than today plus MaxCoverStartDays, then on or after the birthday that reaches
            // MaxDependentAge. With 30 allowed days, today plus 30 passes and today plus 31 fails.
            CoverStartDateErrorText = date == null ? Resources.FamilyCoverStartRequired
                : date < DateTime.Today ? Resources.FamilyCoverStartInPast
                : date > latest ? string.Format(Resources.FamilyCoverStartTooLate, Details.Rules.MaxCoverStartDays)
                : date >= ageLimit ? string.Format(Resources.FamilyCoverStartAfterAgeLimit, Person.GivenName, Details.Rules.MaxDependentAge)
                : null;
            // The summary opens only when RunBusy reports success, so a failed load leaves the
            // member on this step.
            if (CoverStartDateErrorText == null && await RunBusy(async () =>
            {
                Details.Plan = await DataService.GetPlan(default);
                Details.PolicyHolder = (await DataService.GetMembership(default)).PolicyHolder;
            }))
            {
                await GoTo<DependantFamilyCoverSummaryViewModel>();
            }
        }
    }
}
