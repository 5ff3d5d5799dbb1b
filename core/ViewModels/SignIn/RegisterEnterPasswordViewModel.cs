using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.SignIn
{
    public class RegisterEnterPasswordViewModel : BaseViewModel
    {
        public RegisterEnterPasswordViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
