/*
 * The last step of the submit document flow. Initialize fills in the submission's membership ID
 * and, when none is set, the chosen person's email, and turns the receipt on when an address
 * exists. SubmitCommand sends the submission with that choice and keeps the reply, whose document
 * ID then shows in ReferenceText.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument
{
    /// <summary>The document for review and the email receipt; submitting sends it, and the page then shows it sent.</summary>
    public class DocumentSummaryViewModel : BaseViewModel<DocumentSubmission>
    {
        private bool _sendEmail;
        private DocumentSubmissionResponse _documentSubmissionResponse;

        public DocumentSummaryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuSubmitDocuments;
            Steps = DocumentSelectionViewModel.FlowSteps;
            CurrentStep = 5;
            NextButtonText = Resources.Submit;
            // The reply is set inside the busy run, so ReferenceText stays null until the
            // submission returns.
            SubmitCommand = new MvxAsyncCommand(() => RunBusy(async () => DocumentSubmissionResponse = await DataService.SubmitDocument(Model, SendEmail, default)));
            // Starts a fresh flow, with no submission passed in.
            SubmitAnotherDocumentCommand = new MvxAsyncCommand(() => NavigationService.Navigate<DocumentSelectionViewModel>());
        }

        public DocumentSubmission Model { get; private set; } = new DocumentSubmission();

        public bool SendEmail { get => _sendEmail; set => SetProperty(ref _sendEmail, value); }

        /// <summary>The fund's answer, set once the document is sent.</summary>
        public DocumentSubmissionResponse DocumentSubmissionResponse
        {
            get => _documentSubmissionResponse;
            set
            {
                SetProperty(ref _documentSubmissionResponse, value);
                // ReferenceText is derived from the reply, so its change is raised along with it.
                RaisePropertyChanged(nameof(ReferenceText));
            }
        }

        public string ReferenceText => DocumentSubmissionResponse == null ? null : string.Format(Resources.DocumentSubmittedReferenceText, DocumentSubmissionResponse.DocumentId);

        public IMvxAsyncCommand SubmitCommand { get; }

        public IMvxAsyncCommand SubmitAnotherDocumentCommand { get; }

        public override void Prepare(DocumentSubmission parameter)
        {
            Model = parameter;
        }

        /// <summary>Fills in the membership and, for the receipt, the member's email address.</summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                var membership = await DataService.GetMembership(default);
                var personId = await UserSettings.GetPersonId();
                Model.MembershipIdString = membership.MembershipId;
                // The ??= keeps an address already on the submission; otherwise the stored
                // person's address is used, and a person who isn't found leaves it null.
                Model.EmailAddress ??= membership.People.FirstOrDefault(person => person.PersonId == personId)?.EmailAddress;
                // The receipt is turned on by default only when there is an address to send it to.
                SendEmail = !string.IsNullOrWhiteSpace(Model.EmailAddress);
            });
        }
    }
}
