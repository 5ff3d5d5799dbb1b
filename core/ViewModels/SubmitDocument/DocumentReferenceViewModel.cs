using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument
{
    public class DocumentReferenceViewModel : BaseViewModel
    {
        public DocumentReferenceViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
