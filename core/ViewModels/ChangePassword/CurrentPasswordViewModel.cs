using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ChangePassword
{
    public class CurrentPasswordViewModel : BaseViewModel
    {
        public CurrentPasswordViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
