/*
 * Adds a required acceptance tick to the income tier step. Its command checks the tick and runs
 * the base Apply, then sends the tier to the member API while busy. On success it opens the rebate
 * details page with true.
 */
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>A registered member changes the income tier of the rebate, declaring it correct.</summary>
    public class RebateUpdateIncomeViewModel : RebateIncomeBaseViewModel
    {
        private bool _hasAccepted;
        private string _hasAcceptedErrorMessage;

        public RebateUpdateIncomeViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public bool HasAccepted { get => _hasAccepted; set => SetProperty(ref _hasAccepted, value); }
        public string HasAcceptedErrorMessage { get => _hasAcceptedErrorMessage; set => SetProperty(ref _hasAcceptedErrorMessage, value); }

        public IMvxAsyncCommand<int> UpdateWithTierCommand => WithTier(new MvxAsyncCommand(async () =>
        {
            HasAcceptedErrorMessage = HasAccepted ? null : Resources.RebateDeclarationAcceptRequired;
            // The && chain stops at an unticked box, so neither Apply nor the member API runs
            // until the member accepts.
            if (HasAccepted && Apply() && await RunBusy(() => DataService.UpdateRebateIncomeTier(Declaration.TierId.Value, default)))
            {
                await NavigationService.Navigate<RebateDeclarationDetailsViewModel, bool>(true);
            }
        }));
    }
}
