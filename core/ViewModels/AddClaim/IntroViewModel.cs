using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.AddClaim
{
    public class IntroViewModel : BaseViewModel
    {
        public IntroViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
