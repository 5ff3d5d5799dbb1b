/*
 * Start-date step of a cover change. It offers a latest allowed effective date and moves on
 * through the view model's next command.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Membership.UpdateCover
{
    [Layout(typeof(MenuLayout))]
    [Route("/membership/updatecover/enterstartdate")]
    public partial class EnterStartDatePage : ViewModelComponent<EnterStartDateViewModel>
    {
        /// <summary>
        /// Recomputed from today's date on each read. Where the target month is shorter, AddMonths
        /// clamps to that month's last day.
        /// </summary>
        private DateTime MaxEffectDate => DateTime.Today.AddMonths(2);

        [Inject]
        private IJSRuntime jsRuntime { get; set; }

        private async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync(null);
        }
    }
}
