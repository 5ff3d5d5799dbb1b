using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class ClaimSearchViewModel : BaseViewModel
    {
        public ClaimSearchViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
