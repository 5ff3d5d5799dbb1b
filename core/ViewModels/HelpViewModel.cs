using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class HelpViewModel : BaseViewModel
    {
        public HelpViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
