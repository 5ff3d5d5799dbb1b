using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>Changes how the person receives promotions and offers, by kind of product.</summary>
    public class UpdatePromosOffersCommsPrefs : UpdateCommsPrefsViewModel
    {
        public UpdatePromosOffersCommsPrefs(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MembershipCommsPrefsPromotionsOffers;
        }
    }
}
