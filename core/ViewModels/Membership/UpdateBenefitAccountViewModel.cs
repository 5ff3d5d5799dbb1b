using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class UpdateBenefitAccountViewModel : BaseViewModel
    {
        public UpdateBenefitAccountViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
