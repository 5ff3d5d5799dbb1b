using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    public class UpdateResearchSurveyCommsPrefs : BaseViewModel
    {
        public UpdateResearchSurveyCommsPrefs(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
