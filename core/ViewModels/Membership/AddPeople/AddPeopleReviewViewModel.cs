using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    public class AddPeopleReviewViewModel : BaseViewModel
    {
        public AddPeopleReviewViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
