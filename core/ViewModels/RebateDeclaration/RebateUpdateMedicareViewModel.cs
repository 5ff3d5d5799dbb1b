using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>
    /// A registered member changes the Medicare card the rebate is registered with, declaring the
    /// details correct; the name stays as registered.
    /// </summary>
    public class RebateUpdateMedicareViewModel : RebateMedicareBaseViewModel
    {
        public RebateUpdateMedicareViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public bool AllowUpdatingMedicareName => false;

        protected override string HasAcceptedRequiredMessage => Resources.RebateDeclarationAcceptRequired;

        protected override void Load()
        {
            base.Load();
            HasAccepted = false;
        }

        public override IMvxAsyncCommand UpdateCommand => new MvxAsyncCommand(async () =>
        {
            if (Apply() && await RunBusy(() => DataService.UpdateRebateMedicareDetails(Declaration.MedicareDetails, default)))
            {
                await NavigationService.Navigate<RebateDeclarationDetailsViewModel, bool>(true);
            }
        });
    }
}
