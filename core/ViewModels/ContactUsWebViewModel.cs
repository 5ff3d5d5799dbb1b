/*
 * Adds the membership id to the contact page. The base load calls LoadMore, which fetches the
 * membership only for a signed-in member, so a signed-out visitor keeps a null id.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>The fund's contact details for a signed-in member, whose emails name their membership.</summary>
    [WebRequiresAuthenticatedAccess]
    public class ContactUsWebViewModel : ContactUsViewModel
    {
        private string _membershipId;

        public ContactUsWebViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public string MembershipId { get => _membershipId; set => SetProperty(ref _membershipId, value); }

        protected override async Task LoadMore()
        {
            if (AuthenticationHelper.IsAuthenticated)
            {
                MembershipId = (await DataService.GetMembership(default)).MembershipId;
            }
        }
    }
}
