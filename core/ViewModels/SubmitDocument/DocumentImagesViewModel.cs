using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument
{
    public class DocumentImagesViewModel : BaseViewModel
    {
        public DocumentImagesViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
