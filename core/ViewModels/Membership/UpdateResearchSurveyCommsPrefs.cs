/*
 * Sets the title for the research and surveys preferences page; all other behaviour comes from
 * UpdateCommsPrefsViewModel.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>Changes how the person receives research and surveys.</summary>
    public class UpdateResearchSurveyCommsPrefs : UpdateCommsPrefsViewModel
    {
        public UpdateResearchSurveyCommsPrefs(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MembershipCommsPrefsResearchSurveys;
        }
    }
}
