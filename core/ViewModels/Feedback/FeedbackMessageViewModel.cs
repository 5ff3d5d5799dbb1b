using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Feedback
{
    public class FeedbackMessageViewModel : BaseViewModel
    {
        public FeedbackMessageViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
