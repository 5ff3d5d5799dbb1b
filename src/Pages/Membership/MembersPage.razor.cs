/*
 * Code-behind for the members page at /membership/members, bound to MembersViewModel. For each
 * person it gives the markup a click handler and a manage link, and both exist only when that
 * person's CanManageMember is set.
 */
namespace MobileHealthFund.Web.Pages.Membership;

using Fusion.MobileHealthFund.Core.Models;
using GenericMessages = Fusion.MobileHealthFund.Core.Resources;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MobileHealthFund.Web.Components;
using System;
using System.Threading.Tasks;

[Route("/membership/members")]
public partial class MembersPage : ViewModelComponent<MembersViewModel>
{
    [Inject]
    public PersonIconHelper PersonIconHelper { get; set; }

    /// <summary>
    /// A fresh GUID string for each component instance, so each rendered page gets its own value.
    /// </summary>
    public string UniqueId = Guid.NewGuid().ToString();

    public Func<Task> GenerateOnClick(Person person)
    {
        return person.CanManageMember
               ? async () => await ViewModel.ViewDependantCoverageCommand.ExecuteAsync(person)
               : null;
    }

    public string GetManageLink(Person person)
    {
        return person.CanManageMember ? "/dependant/Coverage" : null;
    }
}
