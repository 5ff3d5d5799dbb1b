/*
 * Renders one added person as a card: a column of compact, horizontal LabelAndValue rows, a spacer
 * div, and edit and delete icon buttons. The rows for email, phone, requested card and rebate
 * claim appear only when the person has that data or flag, and the other rows always show. The
 * edit button runs EditCommand with the card's Person, and the delete button calls DeleteFunction
 * with it.
 */
namespace MobileHealthFund.Web.Components;

using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Models;
using MvvmCross.Commands;
using System.Threading.Tasks;

public class NewPersonCard : ComponentBase
{
    [Parameter]
    public AddMembershipPeoplePerson Person { get; set; }

    [Parameter]
    public IMvxAsyncCommand<AddMembershipPeoplePerson> EditCommand { get; set; }

    [Parameter]
    public IMvxAsyncCommand<AddMembershipPeoplePerson> DeleteCommand { get; set; }

    [Inject]
    public AssetHelper AssetHelper { get; set; }

    [Parameter]
    public Func<AddMembershipPeoplePerson, Task> DeleteFunction { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Person is read throughout this method, so it must be set before the first render.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container-div");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "labels");

        // Every row sets BorderTop to false and AlwaysHorizontal to true, so the rows stack
        // without dividers. Only the name row is bold.
        builder.OpenComponent<LabelAndValue>(4);
        builder.AddAttribute(5, "Label", "PERSON");
        builder.AddAttribute(6, "UseForPersonCard", true);
        builder.AddAttribute(7, "Value", Person.GetFullName());
        builder.AddAttribute(8, "BorderTop", false);
        builder.AddAttribute(9, "AlwaysHorizontal", true);
        builder.AddAttribute(10, "IsBold", true);
        builder.CloseComponent();

        builder.OpenComponent<LabelAndValue>(11);
        builder.AddAttribute(12, "Label", "Status");
        builder.AddAttribute(13, "UseForPersonCard", true);
        builder.AddAttribute(14, "Value", Person.StatusFE);
        builder.AddAttribute(15, "BorderTop", false);
        builder.AddAttribute(16, "AlwaysHorizontal", true);
        builder.CloseComponent();

        builder.OpenComponent<LabelAndValue>(17);
        builder.AddAttribute(18, "Label", "DATE OF BIRTH");
        builder.AddAttribute(19, "UseForPersonCard", true);
        // A missing birth date passes a null value, which leaves an empty value span. The '/' in
        // the format is the current culture's date separator.
        builder.AddAttribute(20, "Value", Person.BirthDate?.ToString("dd/MM/yyyy"));
        builder.AddAttribute(21, "BorderTop", false);
        builder.AddAttribute(22, "AlwaysHorizontal", true);
        builder.CloseComponent();

        // Optional rows keep fixed sequence numbers whether or not they render. This lets Blazor
        // match the remaining rows when an email appears or disappears.
        if (!string.IsNullOrEmpty(Person.EmailAddress))
        {
            builder.OpenComponent<LabelAndValue>(23);
            builder.AddAttribute(24, "Label", "EMAIL");
            builder.AddAttribute(25, "UseForPersonCard", true);
            builder.AddAttribute(26, "Value", Person.EmailAddress);
            builder.AddAttribute(27, "BorderTop", false);
            builder.AddAttribute(28, "AlwaysHorizontal", true);
            builder.CloseComponent();
        }

        if (!string.IsNullOrEmpty(Person.MobileNumber))
        {
            builder.OpenComponent<LabelAndValue>(29);
            builder.AddAttribute(30, "Label", "PHONE");
            builder.AddAttribute(31, "UseForPersonCard", true);
            builder.AddAttribute(32, "Value", Person.MobileNumber);
            builder.AddAttribute(33, "BorderTop", false);
            builder.AddAttribute(34, "AlwaysHorizontal", true);
            builder.CloseComponent();
        }

        builder.OpenComponent<LabelAndValue>(35);
        builder.AddAttribute(36, "Label", "COVER START");
        builder.AddAttribute(37, "UseForPersonCard", true);
        builder.AddAttribute(38, "Value", Person.EffectiveDate?.ToString("dd/MM/yyyy"));
        builder.AddAttribute(39, "BorderTop", false);
        builder.AddAttribute(40, "AlwaysHorizontal", true);
        builder.CloseComponent();

        builder.OpenComponent<LabelAndValue>(41);
        builder.AddAttribute(42, "Label", "MEDICARE No.");
        builder.AddAttribute(43, "UseForPersonCard", true);
        builder.AddAttribute(44, "Value", Person.MedicareCardNumberText);
        builder.AddAttribute(45, "BorderTop", false);
        builder.AddAttribute(46, "AlwaysHorizontal", true);
        builder.CloseComponent();

        if (Person.CardRequested)
        {
            builder.OpenComponent<LabelAndValue>(47);
            builder.AddAttribute(48, "Label", "Card requested");
            builder.AddAttribute(49, "UseForPersonCard", true);
            builder.AddAttribute(50, "Value", "Yes");
            builder.AddAttribute(51, "BorderTop", false);
            builder.AddAttribute(52, "AlwaysHorizontal", true);
            builder.CloseComponent();
        }

        builder.OpenComponent<LabelAndValue>(53);
        builder.AddAttribute(54, "Label", "TRANSFERRING");
        builder.AddAttribute(55, "UseForPersonCard", true);
        // With no previous fund name, this shows "NA" when AddPeopleType holds its default value
        // and "No" otherwise. With a name such as "Fund A" it shows "Yes (Fund A)".
        builder.AddAttribute(56, "Value", string.IsNullOrWhiteSpace(Person.PreviousHealthFundCoverName)
            ? (Person.AddPeopleType == default ? "NA" : "No")
            : "Yes (" + Person.PreviousHealthFundCoverName + ")");
        builder.AddAttribute(57, "BorderTop", false);
        builder.AddAttribute(58, "AlwaysHorizontal", true);
        builder.CloseComponent();

        if (Person.IsRebateApplicant)
        {
            builder.OpenComponent<LabelAndValue>(59);
            builder.AddAttribute(60, "Label", "Claim rebate");
            builder.AddAttribute(61, "UseForPersonCard", true);
            builder.AddAttribute(62, "Value", "Yes");
            builder.AddAttribute(63, "BorderTop", false);
            builder.AddAttribute(64, "AlwaysHorizontal", true);
            builder.CloseComponent();
        }

        builder.CloseElement();

        // An empty spacer between the rows and the buttons, styled by the place-holder class.
        builder.AddMarkupContent(65, "<div class=\"place-holder\"></div>");

        builder.OpenElement(66, "div");
        builder.AddAttribute(67, "class", "buttons");

        // The icons are rebuilt on each render at 32 by 32 pixels and cast to IImage for the
        // Button's IconRight parameter.
        var editImage = AssetHelper.GetSvgImg("button_icon_edit_pencil", null, null, 32, 32);
        var deleteImage = AssetHelper.GetSvgImg("button_icon_delete_trash", null, null, 32, 32);

        builder.OpenComponent<Button>(68);
        builder.AddAttribute(69, "IconRight", (IImage)editImage);
        // Both buttons take a Func<Task>, so the handlers read the Person set at click time
        // instead of receiving it as an argument.
        builder.AddAttribute(70, "Function", new Func<Task>(EditExecute));
        builder.AddAttribute(71, "style", ButtonStyle.Arrow);
        builder.CloseComponent();

        builder.OpenComponent<Button>(72);
        builder.AddAttribute(73, "IconRight", (IImage)deleteImage);
        builder.AddAttribute(74, "Function", new Func<Task>(DeleteExecute));
        builder.AddAttribute(75, "style", ButtonStyle.Arrow);
        builder.CloseComponent();

        builder.CloseElement();

        builder.CloseElement();
    }

    async Task EditExecute()
    {
        // Without an EditCommand the edit button does nothing.
        if (EditCommand != null)
            await EditCommand.ExecuteAsync(Person);
    }

    async Task DeleteExecute()
    {
        // Delete goes only through DeleteFunction. Without it the delete button does nothing.
        if (DeleteFunction != null)
            await DeleteFunction(Person);
    }
}
