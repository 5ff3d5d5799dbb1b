/*
 * Renders the feedback message step as a flow page whose only content is a multiline text field,
 * and passes the flow's Next action on to the view model's next command. The field reads
 * ViewModel.Model.Message on each render and writes typed text straight back into it, so the
 * command sees the latest text.
 */
using System;
using System.Threading.Tasks;

using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core;

using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Microsoft.AspNetCore.Components.Forms;
using Fusion.MobileHealthFund.Core.ViewModels.Feedback;

namespace MobileHealthFund.Web.Pages.Feedback
{
    [Layout(typeof(MenuLayout))]
    [Route("/feedback/message")]
    public class FeedbackMessagePage : ViewModelComponent<FeedbackMessageViewModel>
    {
        string selectedType { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseFlowPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            builder.AddAttribute(2, "NextCommand", new Func<Task>(Next));
            builder.AddAttribute(3, "ShowSignInHelpMessage", false);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenComponent<TextField>(5);
                contentBuilder.AddAttribute(6, "Multiline", true);
                contentBuilder.AddAttribute(7, "Label", Resources.YourFeedback);
                contentBuilder.AddAttribute(8, "Value", ViewModel.Model.Message);
                // The callback is created with this page as receiver, so after each change the
                // page re-renders and passes the updated message back in as Value.
                contentBuilder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
                {
                    ViewModel.Model.Message = value;
                }));
                contentBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Awaits the command, so the flow page's Next task completes only after the command does.
        /// </summary>
        async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync();
        }
    }
}
