/*
 * Backs a Blazor cell for one claim. A click or an Enter key press passes the bound claim to the
 * command supplied by the parent, and the status color class comes from the claim unless the cell
 * is busy.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Extensions;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Models;
using MvvmCross.Commands;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core;
using Microsoft.AspNetCore.Components.Web;

namespace MobileHealthFund.Web.Components
{
    public partial class ClaimCell : ComponentBase
    {
        /// <summary>
        /// A fresh GUID is made per component instance, so each rendered cell gets its own
        /// identifier.
        /// </summary>
        public string UniqueId = Guid.NewGuid().ToString();

        [Parameter]
        public Claim Claim { get; set; }

        [Parameter]
        public bool IsBusy { get; set; } = false;

        [Parameter]
        public IMvxAsyncCommand<Claim> ViewClaimCommand { get; set; }

        [Inject]
        public AssetHelper AssetHelper { get; set; }


        private async Task ViewClaimClicked(string keyCode = null)
        {
            // A null key code stands for a mouse click; keyboard events go on only for the two
            // Enter keys, so "Space" is ignored.
            if (keyCode != null && keyCode != "Enter" && keyCode != "NumpadEnter")
            {
                return;
            }

            if (ViewClaimCommand != null)
            {
                await ViewClaimCommand.ExecuteAsync(Claim);
            }
        }

        private string paidOrPendingColor
        {
            get
            {
                // While busy, no status color class is applied.
                if (IsBusy)
                {
                    return "";
                }

                if (Claim.Status == ClaimStatus.Paid)
                {
                    return "paid-color";
                }
                else
                {
                    return "pending-color";
                }
            }
        }

    }
}
