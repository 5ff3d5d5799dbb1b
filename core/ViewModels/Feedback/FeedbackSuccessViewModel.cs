using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Feedback
{
    public class FeedbackSuccessViewModel : BaseViewModel
    {
        public FeedbackSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
