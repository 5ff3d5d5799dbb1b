/*
 * Shows the family cover request for review, and sends it to the fund with the chosen start date.
 * The details arrive from the previous page, and the same details are passed on to the success
 * page.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>The family cover request before it is sent; its start date can still be changed.</summary>
    public class DependantFamilyCoverSummaryViewModel : DependantFlowViewModel
    {
        public DependantFamilyCoverSummaryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ReviewFamilyCover;
            // Closing this page brings back the page beneath it, where the date was picked.
            UpdateCoverStartDateCommand = new MvxAsyncCommand(() => NavigationService.Close(this));
            SubmitCommand = new MvxAsyncCommand(async () =>
            {
                // The success page opens only when RunBusy yields true. CoverStartDate.Value
                // throws when no date is set, so a date must already be chosen before this page is
                // reached.
                if (await RunBusy(() => DataService.RequestFamilyCover(Person.PersonId, Details.CoverStartDate.Value, default)))
                {
                    await GoTo<DependantFamilyCoverSuccessViewModel>();
                }
            });
        }

        public FamilyCoverDetails FamilyCoverDetails => Details;

        public Person PolicyHolder => Details.PolicyHolder;

        /// <summary>
        /// Gives null when the plan, its rate or its membership class is missing, so the view gets
        /// no text instead of an exception.
        /// </summary>
        public string MembershipClass => Details.Plan?.ProductRate?.MembershipClass?.Description;

        /// <summary>Back to the date page.</summary>
        public IMvxAsyncCommand UpdateCoverStartDateCommand { get; }

        public IMvxAsyncCommand SubmitCommand { get; }
    }
}
