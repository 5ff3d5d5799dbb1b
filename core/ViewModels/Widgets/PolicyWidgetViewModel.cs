/*
 * Loads the membership plan once through the data service, and the view reads the plan and two
 * values derived from it.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.Widgets
{
    /// <summary>The membership's product, policy holder, paid-to date and premium.</summary>
    public class PolicyWidgetViewModel : BaseWidgetViewModel
    {
        private Plan _plan;

        public PolicyWidgetViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.YourPolicy;
        }

        public Plan Plan { get => _plan; set => SetProperty(ref _plan, value); }

        /// <summary>
        /// Both derived values tolerate a null Plan before Load finishes: the uri is null and the
        /// joined date stays hidden.
        /// </summary>
        public string ProductDescriptionUri => Plan?.ProductDescriptionUri;

        public bool ShowMembershipJoined => Plan?.DateJoined != null;

        protected override async Task Load()
        {
            Plan = await DataService.GetPlan(default);
        }
    }
}
