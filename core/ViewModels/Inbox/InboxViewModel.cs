/*
 * Page model with nothing of its own beyond what the base view model gives it.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Inbox
{
    public class InboxViewModel : BaseViewModel
    {
        public InboxViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
