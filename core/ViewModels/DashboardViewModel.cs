using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class DashboardViewModel : BaseViewModel
    {
        public DashboardViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
