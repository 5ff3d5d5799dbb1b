using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class RootViewModel : BaseViewModel
    {
        public RootViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
