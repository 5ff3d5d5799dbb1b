using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>
    /// A page of the rebate declaration: it is handed the declaration being built, and each page
    /// edits its own part of it. A flow page puts its part on the declaration and goes on; an
    /// update page (from the review) puts it back and returns, and changes nothing else.
    /// </summary>
    public abstract class RebateDeclarationFlowViewModel : BaseViewModel<Models.RebateDeclaration>
    {
        protected RebateDeclarationFlowViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuRebateDeclaration;
            Steps = FlowSteps;
        }

        /// <summary>The flow's steps, from the intro to the review.</summary>
        public static string[] FlowSteps => new[]
        {
            Resources.MenuRebateDeclaration, Resources.RebateYourDetailsTitle, Resources.RebatePolicyDetailsTitle, Resources.MedicareCardDetails,
            Resources.IncomeTier, Resources.RebateOtherPeopleTitle, Resources.RebateReviewTitle,
        };

        public Models.RebateDeclaration Declaration { get; private set; } = new Models.RebateDeclaration();

        /// <summary>What the fund holds, which the pages start from.</summary>
        public RebateDeclarationDetails RebateDeclarationDetails => Declaration.Details;

        public string MembershipId => Declaration.Details.MembershipId;

        /// <summary>The fields start with the member's details rather than offering them as suggestions.</summary>
        public bool PrefillMemberData => true;

        public bool ShowMedicareCardColour => true;

        /// <summary>The member declares that everyone the policy covers is eligible for Medicare.</summary>
        public bool ShowMedicareCoveredAcceptance => true;

        public override void Prepare(Models.RebateDeclaration parameter)
        {
            Declaration = parameter;
            Load();
        }

        /// <summary>Copies this page's part of the declaration (or the fund's details) into its fields.</summary>
        protected abstract void Load();

        /// <summary>Checks the fields and, when they pass, puts them on the declaration.</summary>
        protected abstract bool Apply();

        /// <summary>Puts this page's part on the declaration and goes on to the next page.</summary>
        protected IMvxAsyncCommand NextTo<TNext>() where TNext : RebateDeclarationFlowViewModel => new MvxAsyncCommand(async () =>
        {
            if (Apply())
            {
                await NavigationService.Navigate<TNext, Models.RebateDeclaration>(Declaration);
            }
        });

        /// <summary>Puts this page's part back on the declaration and returns to the review.</summary>
        public virtual IMvxAsyncCommand UpdateCommand => new MvxAsyncCommand(async () =>
        {
            if (Apply())
            {
                await NavigationService.Close(this);
            }
        });

        protected static Address Copy(Address address) => address == null ? new Address() : new Address
        {
            Line1 = address.Line1, Line2 = address.Line2, Suburb = address.Suburb, StateCode = address.StateCode, Postcode = address.Postcode,
        };
    }
}
