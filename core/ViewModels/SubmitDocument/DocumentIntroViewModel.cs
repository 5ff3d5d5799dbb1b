using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument
{
    public class DocumentIntroViewModel : BaseViewModel
    {
        public DocumentIntroViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
