using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    public class PaymentIntroViewModel : BaseViewModel
    {
        public PaymentIntroViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
