using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Feedback
{
    /// <summary>The feedback flow's first step: what the feedback is about, kept on the flow's model.</summary>
    public class FeedbackSelectionViewModel : BaseViewModel
    {
        public FeedbackSelectionViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.AppFeedback;
            Steps = FeedbackSteps;
            CurrentStep = 1;
            NextCommand = new MvxAsyncCommand(() => NavigationService.Navigate<FeedbackMessageViewModel, FeedbackModel>(Model));
        }

        /// <summary>The feedback flow's steps: this page, the message and the review.</summary>
        public static string[] FeedbackSteps { get; } = { Resources.Type, Resources.YourFeedback, Resources.FeedbackStepReview };

        /// <summary>The feedback the flow builds up and sends.</summary>
        public FeedbackModel Model { get; } = new FeedbackModel();

        /// <summary>Goes on to the message, with the type the page set on the model.</summary>
        public IMvxAsyncCommand NextCommand { get; }
    }
}
