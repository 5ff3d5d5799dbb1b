/*
 * A page view model with no fields, commands or loading of its own beyond what BaseViewModel gives
 * it.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover
{
    public class ConfirmSwitchCoverViewModel : BaseViewModel
    {
        public ConfirmSwitchCoverViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
