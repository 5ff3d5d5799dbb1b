using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    public class SummaryOfNewPersonViewModel : BaseViewModel
    {
        public SummaryOfNewPersonViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
