using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    public class DependantDetailViewModel : BaseViewModel
    {
        public DependantDetailViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
