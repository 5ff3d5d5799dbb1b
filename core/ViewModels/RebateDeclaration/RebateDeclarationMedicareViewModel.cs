/*
 * The flow's Medicare page. NextCommand applies the card details through the base class's Apply
 * and goes on to the income tier page only when they pass.
 */
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationMedicareViewModel : RebateMedicareBaseViewModel
    {
        public RebateDeclarationMedicareViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public IMvxAsyncCommand NextCommand => NextTo<RebateDeclarationIncomeViewModel>();
    }
}
