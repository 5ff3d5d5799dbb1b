using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument
{
    public class DocumentSelectionViewModel : BaseViewModel
    {
        public DocumentSelectionViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
