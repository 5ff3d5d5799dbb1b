using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class ClaimViewModel : BaseViewModel
    {
        public ClaimViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
