namespace MobileHealthFund.Web.Pages.Membership;

using Fusion.MobileHealthFund.Core.Resources;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using Shared;

[Route("/membership/policy")]
[Layout(typeof(MenuLayout))]
public partial class PolicyPage : ViewModelComponent<PolicyViewModel>
{
    /// <summary>
    /// Set by the framework after construction, so it is unavailable inside the constructor.
    /// </summary>
    [Inject]
    private NavigationManager NavManager { get; set; }
}
