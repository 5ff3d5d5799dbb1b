using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class MenuViewModel : BaseViewModel
    {
        public MenuViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
