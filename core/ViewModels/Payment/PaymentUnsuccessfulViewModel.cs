using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    public class PaymentUnsuccessfulViewModel : BaseViewModel
    {
        public PaymentUnsuccessfulViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
