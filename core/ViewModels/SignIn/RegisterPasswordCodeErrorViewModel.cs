using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.SignIn
{
    public class RegisterPasswordCodeErrorViewModel : BaseViewModel
    {
        public RegisterPasswordCodeErrorViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
