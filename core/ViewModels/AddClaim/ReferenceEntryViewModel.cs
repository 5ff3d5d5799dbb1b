using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.AddClaim
{
    public class ReferenceEntryViewModel : BaseViewModel
    {
        public ReferenceEntryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
