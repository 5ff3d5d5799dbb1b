using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Feedback
{
    /// <summary>The feedback flow's end: the feedback has been sent.</summary>
    public class FeedbackSuccessViewModel : BaseViewModel
    {
        public FeedbackSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.AppFeedback;
        }
    }
}
