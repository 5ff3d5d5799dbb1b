using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    public class PaymentUpdateByDateViewModel : BaseViewModel
    {
        public PaymentUpdateByDateViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
