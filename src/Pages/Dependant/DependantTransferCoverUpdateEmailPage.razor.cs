/*
 * Renders a screen for changing a dependant's transfer email: one text field inside a content
 * page, labelled as optional, bound to the view model's EmailAddress and showing
 * EmailErrorMessage. The update button awaits the view model's UpdateCommand.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using Core = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.Dependant;

[Route("/dependant/TransferCoverUpdateEmail")]
public class DependantTransferCoverUpdateEmailPage
    : ViewModelComponent<DependantTransferCoverUpdateEmailViewModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BaseContentPage>(0);
        __builder.AddAttribute(1, "ViewModel", (Core.ViewModels.BaseViewModel)ViewModel);
        __builder.AddAttribute(2, "NextBtnText", Core.Resources.Update);
        __builder.AddAttribute(3, "UpdateFunction", new Func<Task>(Update));
        __builder.AddAttribute(4, "AddTopMargin", true);
        __builder.AddAttribute(5, "AddBottomMargin", true);
        __builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<TextField>(7);
            content.AddAttribute(8, "Label", Core.Resources.EmailOptional);
            // Read from the view model on each render, so the field shows whatever message the
            // view model holds at that render.
            content.AddAttribute(9, "ErrorText", ViewModel.EmailErrorMessage);
            content.AddAttribute(10, "Value", ViewModel.EmailAddress);
            // Each change TextField reports overwrites EmailAddress, and passing this as receiver
            // makes the page re-render after it.
            content.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this,
                value => ViewModel.EmailAddress = value));
            content.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    private async Task Update()
    {
        await ViewModel.UpdateCommand.ExecuteAsync(null);
    }
}
