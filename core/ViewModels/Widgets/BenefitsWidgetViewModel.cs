using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.Widgets
{
    public class BenefitsWidgetViewModel : BaseWidgetViewModel
    {
        public BenefitsWidgetViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
