using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class UpdateEmailAddressViewModel : BaseViewModel
    {
        public UpdateEmailAddressViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
