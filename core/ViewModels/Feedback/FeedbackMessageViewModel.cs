/*
 * Second page of the feedback flow: it takes the model the selection page built, will not go on
 * while the message is blank, and passes that same model object to the summary page. The type, the
 * message and later the name therefore travel together on one object.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Feedback
{
    /// <summary>The feedback flow's second step: the member's message, which may not be empty.</summary>
    public class FeedbackMessageViewModel : BaseViewModel<FeedbackModel>
    {
        public FeedbackMessageViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.AppFeedback;
            Steps = FeedbackSelectionViewModel.FeedbackSteps;
            CurrentStep = 2;
            NextCommand = new MvxAsyncCommand(Next);
        }

        public FeedbackModel Model { get; private set; } = new FeedbackModel();

        public IMvxAsyncCommand NextCommand { get; }

        public override void Prepare(FeedbackModel parameter)
        {
            // A null parameter still leaves a model to bind to, so Next can read Model.Message
            // without a null check.
            Model = parameter ?? new FeedbackModel();
        }

        private async Task Next()
        {
            if (string.IsNullOrWhiteSpace(Model.Message))
            {
                ErrorText = Resources.FeedbackMessageRequired;
                return;
            }
            ErrorText = null;
            await NavigationService.Navigate<FeedbackSummaryViewModel, FeedbackModel>(Model);
        }
    }
}
