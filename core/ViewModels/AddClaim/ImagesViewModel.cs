using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.AddClaim
{
    public class ImagesViewModel : BaseViewModel
    {
        public ImagesViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
