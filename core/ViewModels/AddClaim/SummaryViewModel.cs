/*
 * Last step of the claim flow. Initialize turns the email receipt on by default when the claim has
 * an email address. Submit stops until the terms are accepted, then sends the claim through the
 * submitted-claim service, which also keeps the answer. Setting ClaimAddPhotoResponse then fills
 * in the day count and reference text shown afterwards.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.AddClaim
{
    /// <summary>
    /// The claim for review, the terms to agree to and the email receipt; submitting sends it in, and
    /// the page then shows the fund's answer.
    /// </summary>
    public class SummaryViewModel : BaseViewModel<AddClaimModel>
    {
        private readonly ISubmittedClaimService _submittedClaimService;
        private bool _sendEmail;
        private bool _hasAcceptedTerms;
        /// <summary>
        /// This stays null until a submission succeeds, so NumberOfDays reads 0 and ReferenceText
        /// reads null before then.
        /// </summary>
        private ClaimAddPhotoResponse _claimAddPhotoResponse;

        public SummaryViewModel(IBvmConstructor bvmConstructor, ISubmittedClaimService submittedClaimService) : base(bvmConstructor)
        {
            _submittedClaimService = submittedClaimService;
            Title = Resources.SubmitClaim;
            Steps = IntroViewModel.FlowSteps;
            CurrentStep = 5;
            NextButtonText = Resources.Submit;
            SubmitCommand = new MvxAsyncCommand(Submit);
            // A fresh intro builds its own new AddClaimModel, so the next claim does not reuse
            // this one.
            AnotherClaimCommand = new MvxAsyncCommand(() => NavigationService.Navigate<IntroViewModel>());
        }

        public AddClaimModel Model { get; private set; } = new AddClaimModel();

        public bool SendEmail { get => _sendEmail; set => SetProperty(ref _sendEmail, value); }

        public bool HasAcceptedTerms { get => _hasAcceptedTerms; set => SetProperty(ref _hasAcceptedTerms, value); }

        public string TermsText => Resources.AddClaimTermsText;

        /// <summary>The claim type is shown only when it was answered.</summary>
        public bool ShowClaimType => Model.IsThirdPartyClaim.HasValue;

        /// <summary>The fund's answer, set once the claim is in.</summary>
        public ClaimAddPhotoResponse ClaimAddPhotoResponse
        {
            get => _claimAddPhotoResponse;
            set
            {
                SetProperty(ref _claimAddPhotoResponse, value);
                // Both values are computed from the response, so they need their own change
                // notices when it is set.
                RaisePropertyChanged(nameof(NumberOfDays));
                RaisePropertyChanged(nameof(ReferenceText));
            }
        }

        public int NumberOfDays => ClaimAddPhotoResponse?.NumberOfDays ?? 0;

        public string ReferenceText => ClaimAddPhotoResponse == null ? null : string.Format(Resources.ClaimSubmittedReferenceText, ClaimAddPhotoResponse.ClaimId);

        /// <summary>Sends the claim in once the terms are agreed to.</summary>
        public IMvxAsyncCommand SubmitCommand { get; }

        public IMvxAsyncCommand AnotherClaimCommand { get; }

        public override void Prepare(AddClaimModel parameter)
        {
            Model = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // This runs after Prepare, so Model is the flow's claim. A blank or whitespace-only
            // address leaves the receipt off.
            SendEmail = !string.IsNullOrWhiteSpace(Model.EmailAddress);
        }

        private async Task Submit()
        {
            // Returning here skips RunBusy, so no call is made. RunBusy clears this error on the
            // next attempt that gets through.
            if (!HasAcceptedTerms)
            {
                ErrorText = Resources.AddClaimAcceptTermsMessage;
                return;
            }
            // The assignment goes through the property so the derived texts are notified. On
            // failure RunBusy shows the error and the response keeps its earlier value.
            await RunBusy(async () => ClaimAddPhotoResponse = await _submittedClaimService.Submit(Model, SendEmail, default));
        }
    }
}
