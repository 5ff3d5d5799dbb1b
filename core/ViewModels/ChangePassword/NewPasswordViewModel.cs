using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ChangePassword
{
    public class NewPasswordViewModel : BaseViewModel
    {
        public NewPasswordViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
