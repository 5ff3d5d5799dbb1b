using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.AddClaim
{
    public class ClaimTypeViewModel : BaseViewModel
    {
        public ClaimTypeViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
