using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.Widgets
{
    public class PolicyWidgetViewModel : BaseWidgetViewModel
    {
        public PolicyWidgetViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
