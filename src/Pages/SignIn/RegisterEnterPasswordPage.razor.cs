/*
 * Renders the registration step where the user creates a password, wrapped in BaseFlowPage.
 * BuildRenderTree builds a fragment with a heading, the view model's PasswordRequirements, a
 * password TextField two-way bound to ViewModel.Password, and a terms-and-conditions link. It
 * hands that fragment to BaseFlowPage as ChildContent, together with a NextCommand that runs
 * RegisterCommand.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.SignIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.SignIn;

[Layout(typeof(RegisterHeaderLayout))]
[Route("/signin/registerenterpassword")]
public class RegisterEnterPasswordPage : ViewModelComponent<RegisterEnterPasswordViewModel>
{
    private const string Scope = "b-o6tnb0k1xy";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Wraps RegisterCommand as the Func<Task> that BaseFlowPage takes for NextCommand; null is
        // passed as the command parameter.
        Func<Task> next = () => ViewModel.RegisterCommand.ExecuteAsync(null);

        // BaseFlowPage renders this fragment through its ChildContent, so the fragment's sequence
        // numbers form a separate series from the ones used on builder.
        RenderFragment content = body =>
        {
            body.OpenElement(5, "h3");
            body.AddAttribute(6, "class", "font-title-3");
            body.AddAttribute(7, Scope);
            body.AddContent(8, Resources.PleaseCreateYourPassword);
            body.CloseElement();
            body.AddMarkupContent(9, "\n    ");

            body.OpenComponent<SmartLabel>(10);
            body.AddAttribute(11, "Text", ViewModel.PasswordRequirements);
            body.CloseComponent();
            body.AddMarkupContent(12, "\n    ");

            // Password entry
            body.OpenComponent<TextField>(13);
            body.AddAttribute(14, "Label", Resources.Password);
            // Feedback text and error state are read from the view model on each render; the page
            // keeps no validation state of its own.
            body.AddAttribute(15, "InfoText", ViewModel.PasswordInfoText);
            body.AddAttribute(16, "IsError", ViewModel.PasswordHasError);
            body.AddAttribute(17, "EntryIconType", EntryIconType.Password);
            // The value "new-password" tells browsers and password managers that this field sets a
            // new password rather than filling in a saved one.
            body.AddAttribute(18, "Autocomplete", "new-password");
            body.AddAttribute(19, "Value", ViewModel.Password);
            // Writes each edited value back to ViewModel.Password; because the callback is created
            // with this page as its receiver, Blazor re-renders the page afterwards so Value shows
            // the update.
            body.AddAttribute(20, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => ViewModel.Password = value));
            body.CloseComponent();
            body.AddMarkupContent(21, "\n\n    ");

            // Terms and conditions
            body.OpenElement(22, "span");
            body.AddAttribute(23, "class", "terms-and-conditions-text font-subheadline-muted center");
            body.AddAttribute(24, Scope);
            body.AddContent(25, Resources.TermsAndConditionsPrefixDescription);
            body.OpenElement(26, "a");
            // The link has no href and works only through this click handler, which runs
            // OpenTermsCommand on the view model cast to BaseViewModel.
            body.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                async () => await ((BaseViewModel)ViewModel).OpenTermsCommand.ExecuteAsync(null)));
            body.AddAttribute(28, Scope);
            body.AddContent(29, Resources.TermsAndConditionsLinkText);
            body.CloseElement();
            body.CloseElement();
        };

        builder.OpenComponent<BaseFlowPage>(0);
        builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
        builder.AddAttribute(2, "HiddenStepBar", false);
        builder.AddAttribute(3, "NextCommand", next);
        builder.AddAttribute(4, "ChildContent", content);
        builder.CloseComponent();
    }
}
