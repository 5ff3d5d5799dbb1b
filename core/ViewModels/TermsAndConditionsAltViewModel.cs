using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class TermsAndConditionsAltViewModel : BaseViewModel
    {
        public TermsAndConditionsAltViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
