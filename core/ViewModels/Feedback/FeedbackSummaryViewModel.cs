using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Feedback
{
    /// <summary>
    /// The feedback flow's review: the type, the message and the name it goes under (the signed-in
    /// person's, or typed in when it is not known); Submit sends it.
    /// </summary>
    public class FeedbackSummaryViewModel : BaseViewModel<FeedbackModel>
    {
        private bool _isNameEditable;

        public FeedbackSummaryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.AppFeedback;
            Steps = FeedbackSelectionViewModel.FeedbackSteps;
            CurrentStep = 3;
            NextButtonText = Resources.Submit;
            SubmitCommand = new MvxAsyncCommand(Submit);
        }

        public FeedbackModel Model { get; private set; } = new FeedbackModel();

        /// <summary>The chosen type as the selection page names it.</summary>
        public string SelectedFeedback => Model.Type switch
        {
            FeedbackType.Suggestion => Resources.FeatureSuggestion,
            FeedbackType.BugReport => Resources.SomethingNotWorking,
            FeedbackType.General => Resources.GeneralFeedback,
            _ => null,
        };

        /// <summary>Whether the member types the name, which is so when the signed-in person's is not known.</summary>
        public bool IsNameEditable { get => _isNameEditable; set => SetProperty(ref _isNameEditable, value); }

        public IMvxAsyncCommand SubmitCommand { get; }

        public override void Prepare(FeedbackModel parameter)
        {
            Model = parameter ?? new FeedbackModel();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            if (string.IsNullOrWhiteSpace(Model.Name))
            {
                await RunBusy(async () =>
                {
                    var membership = await DataService.GetMembership(default);
                    var personId = await UserSettings.GetPersonId();
                    Model.Name = membership.People.FirstOrDefault(person => person.PersonId == personId)?.FullName;
                });
                IsNameEditable = string.IsNullOrWhiteSpace(Model.Name);
            }
        }

        private async Task Submit()
        {
            if (await RunBusy(() => DataService.SendFeedback(Model, default)))
            {
                // The sent feedback's pages close, so the next feedback starts on a new form.
                await NavigationService.ChangePresentation(new CloseViewModelsPresentationHint(typeof(FeedbackSelectionViewModel), typeof(FeedbackMessageViewModel), typeof(FeedbackSummaryViewModel)));
                await NavigationService.Navigate<FeedbackSuccessViewModel>();
            }
        }
    }
}
