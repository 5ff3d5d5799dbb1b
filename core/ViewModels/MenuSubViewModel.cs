using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class MenuSubViewModel : BaseViewModel
    {
        public MenuSubViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
