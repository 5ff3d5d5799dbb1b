/*
 * Code-behind for the policy page at /membership/policy, rendered inside MenuLayout and bound to
 * PolicyViewModel.
 */
namespace MobileHealthFund.Web.Pages.Membership;

using GenericMessages = Fusion.MobileHealthFund.Core.Resources;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using Shared;
using MobileHealthFund.Web.Components;

[Route("/membership/policy")]
[Layout(typeof(MenuLayout))]
public partial class PolicyPage : ViewModelComponent<PolicyViewModel>
{
    /// <summary>
    /// Set by Blazor's dependency injection when the component is created.
    /// </summary>
    [Inject]
    private NavigationManager NavManager { get; set; }
}
