using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.AddClaim
{
    public class SummaryViewModel : BaseViewModel
    {
        public SummaryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
