/*
 * Code-behind for the add-claim reference entry page, which forwards the page's next action to the
 * view model's NextCommand.
 */
using Fusion.MobileHealthFund.Core.ViewModels.AddClaim;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.AddClaim
{
    public partial class ReferenceEntryPage : ViewModelComponent<ReferenceEntryViewModel>
    {
        private async Task Next()
        {
            // The command receives null as its parameter, and any exception it raises surfaces
            // through this awaited task.
            await ViewModel.NextCommand.ExecuteAsync(null);
        }
    }
}
