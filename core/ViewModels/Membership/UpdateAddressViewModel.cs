using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class UpdateAddressViewModel : BaseViewModel
    {
        public UpdateAddressViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
