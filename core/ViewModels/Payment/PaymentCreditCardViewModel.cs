using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    public class PaymentCreditCardViewModel : BaseViewModel
    {
        public PaymentCreditCardViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
