/*
 * Fourth step of the claim flow. It takes the claim model from the receipts page and passes the
 * same instance to the summary, with no check, so a blank reference goes on as it is.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.AddClaim
{
    /// <summary>The member's own reference for the claim, which is optional.</summary>
    public class ReferenceEntryViewModel : BaseViewModel<AddClaimModel>
    {
        public ReferenceEntryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.SubmitClaim;
            Steps = IntroViewModel.FlowSteps;
            // Step 4 is FlowSteps[3], the reference.
            CurrentStep = 4;
            NextCommand = new MvxAsyncCommand(() => NavigationService.Navigate<SummaryViewModel, AddClaimModel>(Model));
        }

        /// <summary>
        /// This placeholder is replaced by Prepare before the page is used.
        /// </summary>
        public AddClaimModel Model { get; private set; } = new AddClaimModel();

        public IMvxAsyncCommand NextCommand { get; }

        public override void Prepare(AddClaimModel parameter)
        {
            Model = parameter;
        }
    }
}
