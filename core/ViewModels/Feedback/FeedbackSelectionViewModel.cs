using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Feedback
{
    public class FeedbackSelectionViewModel : BaseViewModel
    {
        public FeedbackSelectionViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
