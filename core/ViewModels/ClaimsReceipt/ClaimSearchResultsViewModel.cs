/*
 * A view model with no members of its own; its constructor only passes the shared services to
 * BaseViewModel.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.ClaimsReceipt
{
    public class ClaimSearchResultsViewModel : BaseViewModel
    {
        public ClaimSearchResultsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
