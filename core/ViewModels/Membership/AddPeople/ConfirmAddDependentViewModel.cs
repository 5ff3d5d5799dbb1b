/*
 * Page model with no state or commands of its own; everything it offers comes from the base view
 * model.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    public class ConfirmAddDependentViewModel : BaseViewModel
    {
        public ConfirmAddDependentViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
