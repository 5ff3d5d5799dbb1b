/*
 * Shows the cover change held in ChangeCoverRequestHelper for confirmation and sends it. Every
 * display property reads that helper when the view asks, so it reflects whatever earlier pages
 * stored there. Submit runs only after HasAccepted is set: it builds a CoverChangeRequest from the
 * helper, and the Plan the data service returns fills UpdatedPlan and sets SuccessUpdated, which
 * the success properties depend on. Any failure leaves SuccessUpdated false and moves to
 * UpdateCoverErrorViewModel instead.
 */
using System.Globalization;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.ChangeCover;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    /// <summary>
    /// The change of cover to confirm: the products chosen, the new premium and the start date. Once
    /// the member accepts the declaration it is sent; a refusal goes to the error page.
    /// </summary>
    public class UpdateCoverReviewViewModel : BaseChangeCoverViewModel
    {
        private readonly IBrowser _browser;
        private bool _hasAccepted;
        private bool _successUpdated;
        private Plan _updatedPlan;

        public UpdateCoverReviewViewModel(IBvmConstructor bvmConstructor, IBrowser browser) : base(bvmConstructor)
        {
            _browser = browser;
            Subtitle = Resources.ReviewYourNewCover;
            NextButtonText = Resources.Confirm;
            NextCommand = new MvxAsyncCommand(Submit);
            // Opens the hospital group's page in the system's preferred browser, or the extras
            // product's page when no hospital group is chosen.
            OpenProductPDFCommand = new MvxAsyncCommand(() => _browser.OpenAsync(ProductWebpage, BrowserLaunchMode.SystemPreferred));
            // Passes UpdatedPlan on, which is null until Submit has succeeded.
            BackToPolicyDetailCommand = new MvxAsyncCommand(() => NavigationService.Navigate<PolicyViewModel, Plan>(UpdatedPlan));
        }

        public bool HasAccepted { get => _hasAccepted; set => SetProperty(ref _hasAccepted, value); }

        public string SelectedHospitalCoverName => ChangeCoverRequestHelper.SelectedHospitalGroup?.GroupName;

        /// <summary>
        /// The type pattern also covers the case of no hospital product, and then the subtitle is
        /// null. Otherwise it joins the excess text and the formatted price with a comma.
        /// </summary>
        public string HospitalCoverNameSubTitle => ChangeCoverRequestHelper.SelectedHospitalProduct is HospitalProduct product
            ? $"{product.ExcessString}, {Price(product.NetAmount, product.Frequency)}"
            : null;

        public string SelectedExtrasCoverName => ChangeCoverRequestHelper.SelectedExtrasProduct?.Name;

        public string ExtrasCoverNameSubTitle => ChangeCoverRequestHelper.SelectedExtrasProduct is ExtrasProduct product
            ? Price(product.NetAmount, product.Frequency)
            : null;

        public string NewPremiumText
        {
            get
            {
                var hospital = ChangeCoverRequestHelper.SelectedHospitalProduct;
                var extras = ChangeCoverRequestHelper.SelectedExtrasProduct;
                // A product that isn't chosen adds 0. The label takes the hospital product's
                // frequency, else the extras one, else Fortnight when neither is chosen, which
                // then shows "$0.00" with that label. Example: hospital 40.00 and extras 12.50
                // give "$52.50" with the hospital frequency.
                return Price((hospital?.NetAmount ?? 0) + (extras?.NetAmount ?? 0), hospital?.Frequency ?? extras?.Frequency ?? PremiumFrequency.Fortnight);
            }
        }

        public string CurrentPremiumText => string.Format(Resources.CurrentPremium, ChangeCoverRequestHelper.CurrentPremiumText);

        /// <summary>
        /// Shows the day without a leading zero, the full month name and a four-digit year in
        /// invariant culture, or null when no effective date is set.
        /// </summary>
        public string EffectiveDate => ChangeCoverRequestHelper.EffectiveDate?.ToString("d MMMM yyyy", CultureInfo.InvariantCulture);

        public string ReviewInfoMessage => Resources.UpdateCoverReviewInfo;

        /// <summary>The information document of the hospital product chosen, else the extras one.</summary>
        public string ProductWebpage => ChangeCoverRequestHelper.SelectedHospitalGroup?.Webpage ?? ChangeCoverRequestHelper.SelectedExtrasProduct?.Webpage;

        public string LegacyCoverWarningText => string.Format(Resources.CurrentActiveLegacyHospitalCoverNoLongerOfferedWarning, ChangeCoverRequestHelper.CurrentHospitalCoverName);

        /// <summary>The plan the member API answered for the new cover.</summary>
        public Plan UpdatedPlan { get => _updatedPlan; set => SetProperty(ref _updatedPlan, value); }

        public bool SuccessUpdated { get => _successUpdated; set => SetProperty(ref _successUpdated, value); }

        /// <summary>The new cover starts on a later day, so its premium details come then.</summary>
        public bool SuccessAndDelayed => ChangeCoverRequestHelper.EffectiveDate > DateTime.Today;

        public string SuccessTitle => Resources.UpdateCoverSuccessTitle;

        /// <summary>
        /// Delayed only when the effective date is after today. An unset date compares as false, so
        /// the plain subtitle is shown.
        /// </summary>
        public string SuccessSubTitle => SuccessAndDelayed
            ? string.Format(Resources.UpdateCoverSuccessDelayedSubTitle, ChangeCoverRequestHelper.EffectiveDate)
            : Resources.UpdateCoverSuccessSubTitle;

        /// <summary>
        /// This property and the next two read UpdatedPlan, so they are null until a successful
        /// Submit.
        /// </summary>
        public string NewProductFullName => UpdatedPlan?.ProductRate?.Product?.Name;

        public string PaidToDate => UpdatedPlan?.DatePaidTo?.ToString("d MMMM yyyy", CultureInfo.InvariantCulture);

        public string NextContribution => UpdatedPlan?.DateNextContributionString;

        /// <summary>Premiums paid only to a day already past.</summary>
        public string ArrearText => UpdatedPlan?.DatePaidTo < DateTime.Today ? Resources.UpdateCoverArrears : null;

        /// <summary>The plan holds no amount owing, so the alert shows its text alone.</summary>
        public double IsArrearAmount => 0;

        public IMvxAsyncCommand NextCommand { get; }

        public IMvxAsyncCommand OpenProductPDFCommand { get; }

        public IMvxAsyncCommand BackToPolicyDetailCommand { get; }

        private async Task Submit()
        {
            // Without the declaration nothing is sent, and the error text stays until the next
            // Submit clears it.
            if (!HasAccepted)
            {
                ErrorText = Resources.PleaseAcceptTheDeclaration;
                return;
            }
            var helper = ChangeCoverRequestHelper;
            ErrorText = null;
            IsBusy = true;
            try
            {
                // An unset effective date is sent as today. The default token means the call can't
                // be cancelled from here.
                UpdatedPlan = await DataService.ChangeCover(new CoverChangeRequest(helper.SelectedHospitalCode, helper.SelectedExtrasCode, helper.EffectiveDate ?? DateTime.Today,
                    helper.HasHadHospitalCoverSince, helper.IncomeTier), default);
                SuccessUpdated = true;
            }
            catch (Exception exception)
            {
                // Any exception leads to the error page with the text GetErrorText builds.
                // UpdatedPlan keeps its earlier value and SuccessUpdated stays false.
                await NavigationService.Navigate<UpdateCoverErrorViewModel, string>(GetErrorText(exception));
            }
            finally
            {
                // Runs after success, or once the error page navigation returns, so the busy state
                // is always turned off.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Formats the amount with thousands separators and two decimals in invariant culture, then
        /// adds the frequency's description in lower case: 1234.5 becomes "$1,234.50" followed by
        /// that word.
        /// </summary>
        private static string Price(decimal amount, PremiumFrequency frequency) =>
            $"${amount.ToString("#,##0.00", CultureInfo.InvariantCulture)} {frequency.GetDescription().ToLowerInvariant()}";
    }
}
