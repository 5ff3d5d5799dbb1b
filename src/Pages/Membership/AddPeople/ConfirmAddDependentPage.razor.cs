/*
 * Shows a modal that asks whether to add a person as a dependant. Its title and message are
 * formatted once, at initialisation, from the Age parameter. The Cancel button cancels the hosting
 * Blazored modal instance. The other button closes the modal with ModalResult.Ok(true), and the
 * caller that opened the modal tells the two outcomes apart by that result.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Membership.AddPeople;

public class ConfirmAddDependentPage : ViewModelDialogComponent<ConfirmAddDependentViewModel>
{
    /// <summary>
    /// The enclosing Blazored modal supplies this instance, and both buttons depend on it. The
    /// component therefore has to be shown through the modal service, not placed on a page
    /// directly.
    /// </summary>
    [CascadingParameter]
    BlazoredModalInstance ModalInstance { get; set; }

    [Parameter]
    public string Age { get; set; }

    /// <summary>
    /// Both strings are set in OnInitializedAsync and nowhere else, so a later change to Age does
    /// not update the text shown.
    /// </summary>
    string Title;
    string Message;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<BaseModalPage>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)BuildModalContent);
        builder.CloseComponent();
    }

    private void BuildModalContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "font-title-2 center-text title-div");
        builder.AddContent(2, Title);
        builder.CloseElement();

        builder.AddMarkupContent(3, "\n");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "font-body center-text");
        builder.AddContent(6, Message);
        builder.CloseElement();

        builder.AddMarkupContent(7, "\n");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "buttons");

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "button1");
        builder.OpenComponent<Button>(12);
        builder.AddAttribute(13, "Title", Resources.Cancel);
        builder.AddAttribute(14, "Style", ButtonStyle.Secondary);
        builder.AddAttribute(15, "Function", new Func<Task>(CancelClicked));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(16, "\n");

        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "button2");
        builder.OpenComponent<Button>(19);
        builder.AddAttribute(20, "Title", Resources.AddAsDependant);
        builder.AddAttribute(21, "Style", ButtonStyle.Primary);
        builder.AddAttribute(22, "Function", new Func<Task>(AddAsDependantClicked));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        // Age fills the format placeholder in both resource strings. A null Age is formatted as an
        // empty string, not an error.
        Title = string.Format(Resources.NewbornsMustBeWnderMonthsOfAge, Age);
        Message = string.Format(Resources.NewbornsMustBeWnderMonthsOfAgeDescription, Age);
    }

    async Task CancelClicked()
    {
        await ModalInstance.CancelAsync();
    }

    async Task AddAsDependantClicked()
    {
        // Closing with Ok(true), rather than cancelling, is how the caller recognises that the
        // person should be added as a dependant.
        await ModalInstance.CloseAsync(ModalResult.Ok(true));
    }
}
