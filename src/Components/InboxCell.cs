/*
 * Code-behind for a single inbox row that hands the chosen message to a parent callback. The row
 * opens on a call with no key code, or on Enter or NumpadEnter. It builds a read or unread CSS
 * modifier, or none while busy.
 */
using Fusion.MobileHealthFund.Core.Models;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Models;
using MobileHealthFund.Web.Helpers;
using System;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Components
{
    public partial class InboxCell
    {
        [Parameter]
        public InboxMessage Message { get; set; }

        [Parameter]
        public bool IsBusy { get; set; }

        public string UniqueId = Guid.NewGuid().ToString();

        [Parameter]
        public Func<InboxMessage, Task> ViewMessageFunction { get; set; }

        [Inject]
        public AssetHelper AssetHelper { get; set; }

        /// <summary>
        /// With no keyCode the call proceeds; any other key returns early, for example "Space"
        /// never invokes the callback.
        /// </summary>
        private async Task ViewMessageClicked(string keyCode = null)
        {
            if (keyCode != null && keyCode != "Enter" && keyCode != "NumpadEnter" )
            {
                return;
            }
            if (ViewMessageFunction != null)
            {
                await ViewMessageFunction.Invoke(Message);
            }
        }

        private string readOrNot
        {
            get
            {
                // While busy, no modifier class is produced and Message is not read.
                if (IsBusy)
                {
                    return "";
                }
                // For example, IsRead true gives "inbox-item--read" and false gives
                // "inbox-item--unread".
                return "inbox-item--" + (Message.IsRead ? "read" : "unread");
            }
        }
    }
}
