/*
 * Code-behind for the add-claim intro page, which forwards the page's next action to the view
 * model's NextCommand.
 */
using Fusion.MobileHealthFund.Core.ViewModels.AddClaim;
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.AddClaim
{
    public partial class IntroPage : ViewModelComponent<IntroViewModel>
    {
        private async Task Next()
        {
            // Awaiting the command makes this handler's task finish only when the command does.
            await ViewModel.NextCommand.ExecuteAsync(null);
        }
    }
}
