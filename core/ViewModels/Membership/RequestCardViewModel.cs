using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class RequestCardViewModel : BaseViewModel
    {
        public RequestCardViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
