/*
 * Shows the confirmation screen after a card order is placed: a BaseContentPage with its subtitle
 * turned off holds a BaseDialog with the order-placed and delivery texts. The dialog's button is
 * bound to the view model's AnotherCardCommand, the same command NextClicked awaits.
 */
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Membership
{
    [Route("/Membership/requestcardsuccess")]
    public class RequestCardSuccessPage : ViewModelComponent<RequestCardSuccessViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "SubtitleDisabled", true);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildDialog);
            builder.CloseComponent();
        }

        private void BuildDialog(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseDialog>(4);
            builder.AddAttribute(5, "MainText", Resources.YourMembershipCardOrderHasBeenPlaced);
            builder.AddAttribute(6, "Subtext", Resources.PleaseAllowBusinessDaysForDelivery);
            builder.AddAttribute(7, "Buttontext", Resources.OrderAnotherCard);
            // The command object itself goes to the dialog, which runs it when its button is
            // pressed, so the page needs no click handler of its own for this button.
            builder.AddAttribute(8, "Command", ViewModel.AnotherCardCommand);
            builder.CloseComponent();
        }

        private async Task NextClicked()
        {
            await ViewModel.AnotherCardCommand.ExecuteAsync();
        }
    }
}
