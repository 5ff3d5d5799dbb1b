/*
 * The your-details page opened from the review. It adds nothing, so its inherited UpdateCommand
 * applies the fields and returns.
 */
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    public class RebateDeclarationUpdateYourDetailsViewModel : RebateYourDetailsBaseViewModel
    {
        public RebateDeclarationUpdateYourDetailsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
