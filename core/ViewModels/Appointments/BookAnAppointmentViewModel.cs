/*
 * Loads the fund's contact details on Initialize and opens the dental or optical booking URL from
 * them in the device's external browser. A blank URL makes the command do nothing.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;

namespace Fusion.MobileHealthFund.Core.ViewModels.Appointments
{
    /// <summary>Opens the fund's booking page for a dental or an optical appointment.</summary>
    public class BookAnAppointmentViewModel : BaseViewModel
    {
        private readonly IBrowser _browser;
        /// <summary>
        /// The field starts as an empty instance and is never set to null, so the commands can run
        /// safely before loading finishes.
        /// </summary>
        private FundContactDetails _contactDetails = new FundContactDetails();

        public BookAnAppointmentViewModel(IBvmConstructor bvmConstructor, IBrowser browser) : base(bvmConstructor)
        {
            _browser = browser;
            Title = Resources.BookAnAppointmentTitle;
            Steps = new[] { Resources.BookAnAppointmentTitle };
            CurrentStep = 1;
            // The lambdas read the field when they run, so they pick up details loaded after
            // construction.
            DentalAppointmentCommand = new MvxAsyncCommand(() => Book(_contactDetails.DentalAppointmentUrl));
            OpticalAppointmentCommand = new MvxAsyncCommand(() => Book(_contactDetails.OpticalAppointmentUrl));
        }

        public IMvxAsyncCommand DentalAppointmentCommand { get; }

        public IMvxAsyncCommand OpticalAppointmentCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            // A null answer becomes an empty instance. A failed call keeps the previous one and
            // shows ErrorText.
            await RunBusy(async () => _contactDetails = await DataService.GetContactDetails(default) ?? new FundContactDetails());
        }

        private async Task Book(string url)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                // External mode hands the URL to the system browser rather than one inside the
                // app.
                await _browser.OpenAsync(url, BrowserLaunchMode.External);
            }
        }
    }
}
