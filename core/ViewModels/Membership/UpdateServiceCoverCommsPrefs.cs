/*
 * Sets the title for the service and cover notices preferences page; all other behaviour comes
 * from UpdateCommsPrefsViewModel.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>Changes how the person receives service and cover notices.</summary>
    public class UpdateServiceCoverCommsPrefs : UpdateCommsPrefsViewModel
    {
        public UpdateServiceCoverCommsPrefs(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MembershipCommsPrefsServiceCover;
        }
    }
}
