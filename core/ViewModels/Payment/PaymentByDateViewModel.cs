using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    public class PaymentByDateViewModel : BaseViewModel
    {
        public PaymentByDateViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
