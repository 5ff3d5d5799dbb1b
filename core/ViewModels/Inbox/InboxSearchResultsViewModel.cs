/*
 * Page model with no state or commands of its own; all it has comes from the base view model.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Inbox
{
    public class InboxSearchResultsViewModel : BaseViewModel
    {
        public InboxSearchResultsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
