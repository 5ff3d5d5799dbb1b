/*
 * Second step of the claim flow. Prepare swaps in the claim model passed from the intro or
 * benefit-account step, and Next hands that same instance on to the receipts page, so anything set
 * on Model here carries forward.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.AddClaim
{
    /// <summary>Asks whether someone not on the membership paid for the service (a third-party claim).</summary>
    public class ClaimTypeViewModel : BaseViewModel<AddClaimModel>
    {
        public ClaimTypeViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.SubmitClaim;
            Steps = IntroViewModel.FlowSteps;
            // Steps count from 1, so step 2 is FlowSteps[1], the claim type.
            CurrentStep = 2;
            NextCommand = new MvxAsyncCommand(() => NavigationService.Navigate<ImagesViewModel, AddClaimModel>(Model));
        }

        /// <summary>
        /// This is a placeholder until Prepare replaces it with the flow's model.
        /// </summary>
        public AddClaimModel Model { get; private set; } = new AddClaimModel();

        public IMvxAsyncCommand NextCommand { get; }

        public override void Prepare(AddClaimModel parameter)
        {
            Model = parameter;
        }
    }
}
