using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    public class NewBornDetailViewModel : BaseViewModel
    {
        public NewBornDetailViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
