using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Widgets
{
    /// <summary>Base of the dashboard's widgets, each loading its own piece of the member's data.</summary>
    public abstract class BaseWidgetViewModel : BaseViewModel
    {
        protected BaseWidgetViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
