using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Feedback
{
    public class FeedbackSummaryViewModel : BaseViewModel
    {
        public FeedbackSummaryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
