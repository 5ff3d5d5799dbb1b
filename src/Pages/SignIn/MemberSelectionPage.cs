/*
 * Renders a form that lists the view model's people as radio buttons and handles its submission.
 * The radios all share the group name "radioPersons". Pressing the submit button submits the
 * EditForm, whose valid-submit callback runs Next. Next reads the checked radio's value through
 * JavaScript interop rather than from a bound field, parses it back to a person id and passes the
 * matching person to the view model's selection command. After the first render, a script call
 * sets the radio items' widths.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.SignIn;

[Layout(typeof(RegisterHeaderLayout))]
[Route("/memberselection")]
public class MemberSelectionPage : ViewModelComponent<MemberSelectionViewModel>
{
    [Inject] public MemberIconHelper MemberIconHelper { get; set; } = null!;
    [Parameter] public string classCol { get; set; } = null!;

    /// <summary>
    /// Passed to the EditForm as its Model; it holds no data, and the chosen person is read from
    /// the page instead.
    /// </summary>
    private SubmitModel _model = new();

    /// <summary>
    /// Runs only through the form's valid-submit callback, so it fires each time the Next button
    /// submits the form.
    /// </summary>
    private async Task Next()
    {
        var selectedPersonId = await JS.InvokeAsync<string>("getRadioValue", "radioPersons");

        // A missing or non-numeric value means no radio was checked; for example "42" parses to
        // person id 42, while null sets the error text.
        if (selectedPersonId != null && int.TryParse(selectedPersonId, out var personId))
        {
            var person = ViewModel.People.FirstOrDefault(x => x.PersonId == personId);

            // A parsed id that matches no listed person does nothing and leaves ErrorText
            // unchanged.
            if (person != null)
            {
                await ViewModel.PersonSelectedCommand.ExecuteAsync(person);
            }
        }
        else
        {
            ViewModel.ErrorText = Resources.PleaseSelectAnOption;
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        // The script runs only once, on the first render, when the radio elements already exist in
        // the DOM for it to measure.
        if (firstRender)
        {
            await JS.InvokeVoidAsync("setRadioButtonItemWidths");
        }
    }

    [Inject] private IJSRuntime JS { get; set; } = null!;

    /// <summary>
    /// Has no members, so the form has nothing to validate and every submit reaches OnValidSubmit.
    /// </summary>
    private class SubmitModel
    {
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "id", "grid");
        __builder.AddAttribute(2, "b-9efgdteeoi");
        __builder.OpenComponent<EditForm>(3);
        __builder.AddAttribute(4, "Model", _model);
        // Wires the form's valid submit to Next; this is the only path by which a selection is
        // committed.
        __builder.AddAttribute(5, "OnValidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditContext>(this, Next));
        __builder.AddAttribute(6, "class", "horizontal-center form-container");
        __builder.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<EditContext>)((context) => __builder2 =>
        {
            __builder2.OpenElement(8, "div");
            __builder2.AddAttribute(9, "id", "title-container");
            __builder2.AddAttribute(10, "b-9efgdteeoi");
            __builder2.OpenElement(11, "h1");
            __builder2.AddAttribute(12, "id", "page-title");
            __builder2.AddAttribute(13, "class", "font-page-title");
            __builder2.AddAttribute(14, "b-9efgdteeoi");
            __builder2.AddContent(15, Fusion.MobileHealthFund.Core.Resources.SelectProfile);
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(16, "\n        ");
            __builder2.OpenElement(17, "div");
            __builder2.AddAttribute(18, "id", "content-card");
            __builder2.AddAttribute(19, "b-9efgdteeoi");
            // The content card and its radio list are left out while People is null, so on that
            // render a submit finds no checked radio and shows the error.
            if (ViewModel?.People != null)
            {
                __builder2.OpenComponent<BaseContentCard>(20);
                __builder2.AddAttribute(21, "Title", ViewModel.Subtitle);
                __builder2.AddAttribute(22, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 =>
                {
                    __builder3.OpenElement(23, "fieldset");
                    __builder3.AddAttribute(24, "class", "radio-question");
                    __builder3.AddAttribute(25, "b-9efgdteeoi");
                    __builder3.OpenElement(26, "legend");
                    __builder3.AddAttribute(27, "class", "radio-question__legend font-title-3");
                    __builder3.AddAttribute(28, "b-9efgdteeoi");
                    __builder3.AddContent(29, Fusion.MobileHealthFund.Core.Resources.WhoShouldWeSetYouUpAs);
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(30, "\n\n                        ");
                    __builder3.OpenElement(31, "div");
                    __builder3.AddAttribute(32, "class", "radio-question__answers_fit");
                    __builder3.AddAttribute(33, "b-9efgdteeoi");
                    foreach (var person in ViewModel.People)
                    {
                        __builder3.OpenComponent<RadioField>(34);
                        // Each radio gets this same group name, which makes the choices mutually
                        // exclusive and is the name Next passes to getRadioValue.
                        __builder3.AddAttribute(35, "Name", "radioPersons");
                        __builder3.AddAttribute(36, "Id", person.PersonId.ToString());
                        // The value is the person id as a string, which Next parses back with
                        // int.TryParse and matches against People.
                        __builder3.AddAttribute(37, "Value", person.PersonId.ToString());
                        __builder3.AddAttribute(38, "IconId", MemberIconHelper.GetMenuIconForType(person.Gender));
                        __builder3.AddAttribute(39, "Label", person.GivenName);
                        __builder3.CloseComponent();
                    }
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
            }
            __builder2.CloseElement();
            __builder2.AddMarkupContent(40, "\n\n        ");
            __builder2.OpenElement(41, "div");
            __builder2.AddAttribute(42, "id", "buttons");
            __builder2.AddAttribute(43, "b-9efgdteeoi");
            __builder2.OpenComponent<Button>(44);
            __builder2.AddAttribute(45, "Title", Fusion.MobileHealthFund.Core.Resources.Next);
            __builder2.AddAttribute(46, "Style", ButtonStyle.Primary);
            // Marks the button as a submit button, so clicking it submits the EditForm rather than
            // calling Next directly.
            __builder2.AddAttribute(47, "IsSubmit", true);
            __builder2.AddAttribute(48, "WidthAuto", true);
            __builder2.CloseComponent();
            __builder2.CloseElement();
        }
        ));
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
