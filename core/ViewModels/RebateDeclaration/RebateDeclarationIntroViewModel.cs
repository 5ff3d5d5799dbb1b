/*
 * Initialize fetches the fund's rebate details ahead of time. NextCommand reuses them, or fetches
 * again, and opens the your-details page with a declaration holding only those details.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>Explains the rebate declaration and starts one from what the fund holds.</summary>
    public class RebateDeclarationIntroViewModel : BaseViewModel
    {
        private RebateDeclarationDetails _details;

        public RebateDeclarationIntroViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuRebateDeclaration;
            NextButtonText = Resources.ApplyNow;
            Steps = RebateDeclarationFlowViewModel.FlowSteps;
            CurrentStep = 1;
        }

        public TextContent RebateDeclarationIntroContent { get; } = new TextContent { Text = Resources.RebateIntroHtml };

        public IMvxAsyncCommand NextCommand => new MvxAsyncCommand(async () =>
        {
            // If the fetch in Initialize left _details null, it is fetched again here. The
            // your-details page opens only when details are already held or RunBusy reports the
            // new fetch done.
            if (_details != null || await RunBusy(async () => _details = await DataService.GetRebateDeclarationDetails(default)))
            {
                await NavigationService.Navigate<RebateDeclarationYourDetailsViewModel, Models.RebateDeclaration>(new Models.RebateDeclaration { Details = _details });
            }
        });

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () => _details = await DataService.GetRebateDeclarationDetails(default));
        }
    }
}
