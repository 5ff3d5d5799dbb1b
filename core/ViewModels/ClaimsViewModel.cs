/*
 * Its constructor only passes the shared services to BaseViewModel and adds nothing else.
 */
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class ClaimsViewModel : BaseViewModel
    {
        public ClaimsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
