/*
 * Load preselects a tier, and Apply checks it against the membership's tiers before writing it to
 * the declaration. WithTier lets a tier tap set the selection and then run a next or update
 * command.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>The income tier the member declares, from the tiers of their membership.</summary>
    public abstract class RebateIncomeBaseViewModel : RebateDeclarationFlowViewModel
    {
        private int? _selectedTier;

        protected RebateIncomeBaseViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.WhatIsYourTotalHouseholdIncome;
            CurrentStep = 5;
        }

        public List<RebateTier> Tiers => Declaration.Details.IncomeDetails.Tiers;

        public int? SelectedTier { get => _selectedTier; set => SetProperty(ref _selectedTier, value); }

        /// <summary>
        /// Only the exact string Family picks the family disclaimer; any other income type,
        /// including null, gets the single one.
        /// </summary>
        public string Disclaimer => Declaration.Details.IncomeDetails.IncomeType == "Family" ? Resources.RebateFamilyIncomeDisclaimer : Resources.RebateSingleIncomeDisclaimer;

        public TextContent RebateDeclarationIncomeDetailsContent { get; } = new TextContent { Text = Resources.RebateIncomeDetailsHtml };

        protected override void Load()
        {
            // The declaration's own choice wins over the fund's. With TierId null and the fund
            // holding tier 2, tier 2 is preselected; a tier already chosen in the flow is kept.
            SelectedTier = Declaration.TierId ?? Declaration.Details.TierId;
        }

        protected override bool Apply()
        {
            // A null selection, or an id not among Tiers, fails and leaves the declaration's
            // TierId as it was.
            if (!Tiers.Any(tier => tier.TierId == SelectedTier))
            {
                ErrorText = Resources.PleaseSelectAnOption;
                return false;
            }
            ErrorText = null;
            Declaration.TierId = SelectedTier;
            return true;
        }

        /// <summary>Runs the command for the tier the page's radios give.</summary>
        protected IMvxAsyncCommand<int> WithTier(IMvxAsyncCommand command) => new MvxAsyncCommand<int>(async tierId =>
        {
            // Set before the command runs, so that its Apply reads the tapped tier.
            SelectedTier = tierId;
            await command.ExecuteAsync();
        });
    }
}
