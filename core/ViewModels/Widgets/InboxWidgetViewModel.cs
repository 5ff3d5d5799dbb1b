using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.Widgets
{
    public class InboxWidgetViewModel : BaseWidgetViewModel
    {
        public InboxWidgetViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
