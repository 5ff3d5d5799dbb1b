using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    public class SpousePartnerViewModel : BaseViewModel
    {
        public SpousePartnerViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
