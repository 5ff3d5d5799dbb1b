/*
 * Lets the user correct a phone number during cover transfer. A TextField is bound both ways to
 * the view model's PhoneNumber and shows PhoneNumberErrorMessage, and the update button runs
 * UpdateCommand.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using System;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Dependant
{

    [Route("/dependant/TransferCoverUpdatePhone")]
    public class DependantTransferCoverUpdatePhonePage : ViewModelComponent<DependantTransferCoverUpdatePhoneViewModel>
    {

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            builder.AddAttribute(2, "NextBtnText", Resources.Update);
            builder.AddAttribute(3, "UpdateFunction", new Func<Task>(Update));
            builder.AddAttribute(4, "AddTopMargin", true);
            builder.AddAttribute(5, "AddBottomMargin", true);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TextField>(7);
                content.AddAttribute(8, "Label", Resources.PhoneNumber);
                content.AddAttribute(9, "ErrorText", ViewModel.PhoneNumberErrorMessage);
                content.AddAttribute(10, "Value", ViewModel.PhoneNumber);
                // Each edit writes straight into ViewModel.PhoneNumber. Passing this makes the
                // page the callback's receiver, which Blazor notifies after the callback runs, and
                // the next render feeds the stored value and any error text back into the field.
                content.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.PhoneNumber = value));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The page does no checking of its own; any error text it shows comes from the view
        /// model's PhoneNumberErrorMessage.
        /// </summary>
        private async Task Update()
        {
            await ViewModel.UpdateCommand.ExecuteAsync(null);
        }

    }

}
