using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Inbox
{
    public class InboxSearchViewModel : BaseViewModel
    {
        public InboxSearchViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
