using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.SignIn
{
    /// <summary>
    /// Shown when the member has no phone or email for a one-time code: they are asked to contact
    /// the fund.
    /// </summary>
    [AllowAnonymousAccess]
    public class MfaNoCommunicationViewModel : BaseViewModel
    {
        public MfaNoCommunicationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.NoCommunicationDetailsFound;
        }
    }
}
