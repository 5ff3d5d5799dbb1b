using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Inbox
{
    public class InboxMessageViewModel : BaseViewModel
    {
        public InboxMessageViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
