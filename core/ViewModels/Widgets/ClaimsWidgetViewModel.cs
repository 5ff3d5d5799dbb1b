using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.Widgets
{
    public class ClaimsWidgetViewModel : BaseWidgetViewModel
    {
        public ClaimsWidgetViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
