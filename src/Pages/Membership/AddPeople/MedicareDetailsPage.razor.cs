/*
 * Defines the Blazor page for entering a new person's Medicare details. It builds its render tree
 * by hand, wrapping its content in a BaseFlowPage that receives the view model, flow options and a
 * Next callback. The content holds five text fields, each reading a value from the view model's
 * NewPerson, writing edits straight back to it, and showing an error message from the view model.
 * Pressing next runs the view model's NextCommand, so any checks and navigation happen there.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using MvvmCross;

namespace MobileHealthFund.Web.Pages.Membership.AddPeople;

[Route("/membership/addpeople/medicaredetails")]
[Layout(typeof(MenuLayout))]
public class MedicareDetailsPage : ViewModelComponent<MedicareDetailsViewModel>
{
    /// <summary>
    /// Added to the container div as an attribute with no value, so that style rules keyed on this
    /// attribute apply to it.
    /// </summary>
    private const string ScopeAttribute = "b-27a59n0jn9";

    [Inject]
    private IJSRuntime jsRuntime { get; set; }

    /// <summary>
    /// The sequence numbers are fixed literals that Blazor uses to match elements between renders,
    /// so each number must stay unique and tied to one position in the code.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<BaseFlowPage>(0);
        builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
        // The flow page calls Next when its next action fires.
        builder.AddAttribute(2, "NextCommand", new Func<Task>(Next));
        builder.AddAttribute(3, "ShowSignInHelpMessage", false);
        builder.AddAttribute(4, "ForceShowBackButton", true);
        builder.AddAttribute(5, "HiddenStepBar", true);
        // BuildContent becomes the flow page's child content, so the fields render inside its
        // frame.
        builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildContent);
        builder.CloseComponent();
    }

    private void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "content-container");
        builder.AddAttribute(9, ScopeAttribute);

        // Error text is read from the view model at render time, so new error messages appear only
        // after the page renders again.
        builder.OpenComponent<TextField>(10);
        builder.AddAttribute(11, "Label", Resources.MedicareCardNumber);
        builder.AddAttribute(12, "ErrorText", ViewModel.MedicareCardNumberErrorMessage);
        builder.AddAttribute(13, "Value", ViewModel.NewPerson.MedicareCardNumber);
        // Each edit is written to NewPerson as a raw string, with no checking or conversion on
        // this page.
        builder.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.MedicareCardNumber = value));
        builder.CloseComponent();
        builder.AddMarkupContent(15, "\n\n        ");

        builder.OpenComponent<TextField>(16);
        builder.AddAttribute(17, "Label", Resources.MedicarePersonNumber);
        builder.AddAttribute(18, "ErrorText", ViewModel.MedicarePersonNumberErrorMessage);
        builder.AddAttribute(19, "Value", ViewModel.NewPerson.MedicareCardReferenceNumber);
        builder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.MedicareCardReferenceNumber = value));
        builder.CloseComponent();
        builder.AddMarkupContent(21, "\n\n        ");

        builder.OpenComponent<TextField>(22);
        builder.AddAttribute(23, "Label", Resources.ExpiryDate);
        builder.AddAttribute(24, "ErrorText", ViewModel.ExpiredDateErrorMessage);
        // The expiry date stays a string in NewPerson.MedicareExpiryDate, and this page never
        // parses it into a date.
        builder.AddAttribute(25, "InfoText", "MM/YYYY");
        builder.AddAttribute(26, "Mask", "##/####");
        builder.AddAttribute(27, "DataList", default(IList<string>));
        builder.AddAttribute(28, "Value", ViewModel.NewPerson.MedicareExpiryDate);
        builder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.MedicareExpiryDate = value));
        builder.CloseComponent();
        builder.AddMarkupContent(30, "\n\n\n        ");

        builder.OpenComponent<TextField>(31);
        builder.AddAttribute(32, "Label", Resources.CardColour);
        builder.AddAttribute(33, "ErrorText", ViewModel.CardColorErrorMessage);
        // The colour field is given an enum type and a dropdown icon, but its value is still bound
        // and stored as a string.
        builder.AddAttribute(34, "EnumType", typeof(MedicareCardColor));
        builder.AddAttribute(35, "EntryIconType", EntryIconType.Dropdown);
        builder.AddAttribute(36, "Value", ViewModel.NewPerson.MedicareCardColor);
        builder.AddAttribute(37, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.MedicareCardColor = value));
        builder.CloseComponent();
        builder.AddMarkupContent(38, "\n\n        ");

        builder.OpenComponent<TextField>(39);
        // This label is a literal string, while the other field labels come from Resources.
        builder.AddAttribute(40, "Label", "Name on Medicare card");
        builder.AddAttribute(41, "ErrorText", ViewModel.NameErrorMessage);
        builder.AddAttribute(42, "Value", ViewModel.NewPerson.MedicareCardMemberName);
        builder.AddAttribute(43, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.NewPerson.MedicareCardMemberName = value));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private async Task Next()
    {
        // NextCommand is awaited with a null parameter, so the flow page's awaited callback
        // finishes only after the command completes.
        await ViewModel.NextCommand.ExecuteAsync(null);
    }
}
