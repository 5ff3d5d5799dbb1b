/*
 * Load and Apply do nothing here, because each part is edited on an update page that UpdatePart
 * opens with this declaration. The display properties read the declaration on each get, so they
 * show whatever it holds when bound. Submit first requires the completeness declaration, then
 * sends the declaration and sorts the outcome by the HTTP status of any API error.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;
using Refit;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>
    /// The whole declaration, each part with its update page, and its submission once the member
    /// declares it complete: accepted it goes to the success page, refused to the error page.
    /// </summary>
    public class RebateDeclarationReviewViewModel : RebateDeclarationFlowViewModel
    {
        private bool _rebateDeclarationAccepted;
        private string _rebateDeclarationAcceptedErrorMessage;

        public RebateDeclarationReviewViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.RebateReviewTitle;
            CurrentStep = 7;
            NextButtonText = Resources.SubmitDeclaration;
        }

        public string FundName => Declaration.Details.FundName;
        public bool AllowUpdateDatePremiumReductionToCommence => true;
        /// <summary>
        /// An unset commencement date shows as today.
        /// </summary>
        public DateTime DatePremiumReductionToCommence => Declaration.DatePremiumReductionToCommence ?? DateTime.Today;
        public RebateDeclarationPerson PolicyHolder => Declaration.PolicyHolder;
        public RebatePhoneNumber PhoneNumber => Declaration.PhoneNumber;
        public Address HomeAddress => Declaration.HomeAddress;
        public Address PostalAddress => Declaration.PostalAddress;
        public RebateMedicareDetails MedicareDetails => Declaration.MedicareDetails;
        public List<RebateDeclarationPerson> OtherPeople => Declaration.OtherPeople;
        public RebateIncomeDetails RebateIncomeDetails => Declaration.Details.IncomeDetails;
        /// <summary>
        /// Null when no tier carries the declaration's TierId.
        /// </summary>
        public RebateTier IncomeTier => RebateIncomeDetails.Tiers.FirstOrDefault(tier => tier.TierId == Declaration.TierId);

        public TextContent RebateDeclarationSummaryContent { get; } = new TextContent { Text = Resources.RebateSummaryHtml };
        public TextContent RebateDeclarationPrivacyContent { get; } = new TextContent { Title = Resources.RebatePrivacyTitle, Text = Resources.RebatePrivacyHtml };

        public bool RebateDeclarationAccepted { get => _rebateDeclarationAccepted; set => SetProperty(ref _rebateDeclarationAccepted, value); }
        public string RebateDeclarationAcceptedErrorMessage { get => _rebateDeclarationAcceptedErrorMessage; set => SetProperty(ref _rebateDeclarationAcceptedErrorMessage, value); }

        public IMvxAsyncCommand UpdatePolicyDetailsCommand => UpdatePart<RebateDeclarationUpdatePolicyDetailsViewModel>();
        public IMvxAsyncCommand UpdateYourDetailsCommand => UpdatePart<RebateDeclarationUpdateYourDetailsViewModel>();
        public IMvxAsyncCommand UpdateMedicareDetailsCommand => UpdatePart<RebateDeclarationUpdateMedicareViewModel>();
        public IMvxAsyncCommand UpdateOtherPeopleCommand => UpdatePart<RebateDeclarationUpdateOtherPeopleViewModel>();
        public IMvxAsyncCommand UpdateIncomeCommand => UpdatePart<RebateDeclarationUpdateIncomeViewModel>();

        public IMvxAsyncCommand SubmitCommand => new MvxAsyncCommand(Submit);

        protected override void Load()
        {
        }

        /// <summary>
        /// Returns true, so the inherited UpdateCommand would close this page straight away.
        /// </summary>
        protected override bool Apply() => true;

        /// <summary>
        /// Opens the given update page with this declaration. That page closes back here through
        /// its UpdateCommand once its part applies.
        /// </summary>
        private IMvxAsyncCommand UpdatePart<TUpdate>() where TUpdate : RebateDeclarationFlowViewModel =>
            new MvxAsyncCommand(() => NavigationService.Navigate<TUpdate, Models.RebateDeclaration>(Declaration));

        private async Task Submit()
        {
            // Clearing the message when accepted removes one left from an earlier tap without
            // acceptance.
            RebateDeclarationAcceptedErrorMessage = RebateDeclarationAccepted ? null : Resources.RebateDeclarationAcceptRequired;
            if (!RebateDeclarationAccepted)
            {
                return;
            }
            ApiException refused = null;
            var submitted = await RunBusy(async () =>
            {
                try
                {
                    await DataService.SubmitRebateDeclaration(Declaration, default);
                }
                catch (ApiException exception) when ((int)exception.StatusCode < 500 && exception.StatusCode != System.Net.HttpStatusCode.Unauthorized)
                {
                    // Statuses below 500 other than 401, such as 400 or 422, are kept here as a
                    // refusal. A 401, a 5xx or any other exception is not caught here and leaves
                    // the lambda for RunBusy.
                    refused = exception;
                }
            });
            // A refusal was caught inside the lambda, so it is checked first, whatever RunBusy
            // returned. The success page needs both no refusal and RunBusy reporting done.
            if (refused != null)
            {
                await NavigationService.Navigate<RebateDeclarationErrorViewModel>();
            }
            else if (submitted)
            {
                await NavigationService.Navigate<RebateDeclarationSuccessViewModel>();
            }
        }
    }
}
