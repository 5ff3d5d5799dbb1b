using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>The fund's contact details, for a member who may not be signed in.</summary>
    [AllowAnonymousAccess]
    public class ContactUsViewModel : BaseViewModel
    {
        private FundContactDetails _contactDetails = new FundContactDetails();

        public ContactUsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ContactUs;
        }

        public string EmailAddress => _contactDetails.EmailAddress;
        public string Phone => _contactDetails.Phone;
        public string FindUsUrl => _contactDetails.FindUsUrl;
        public string Website => _contactDetails.Website;

        /// <summary>The website without its scheme, as the member would type it.</summary>
        public string WebsiteDisplay => Website?.Replace("https://", string.Empty).Replace("http://", string.Empty).TrimEnd('/');

        public string FacebookPageName => _contactDetails.FacebookPageName;

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                _contactDetails = await DataService.GetContactDetails(default) ?? new FundContactDetails();
                RaisePropertyChanged(nameof(Phone));
                RaisePropertyChanged(nameof(EmailAddress));
                await LoadMore();
            });
        }

        /// <summary>Anything more a page of this kind shows.</summary>
        protected virtual Task LoadMore() => Task.CompletedTask;
    }
}
