using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class RegisterViewModel : BaseViewModel
    {
        public RegisterViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
