using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ResetPassword
{
    public class ResetPasswordCodeEntryViewModel : BaseViewModel
    {
        public ResetPasswordCodeEntryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
