/*
 * Renders a page for choosing how often contributions are paid and shows the resulting payment
 * amount. The frequency field lists each entry of ViewModel.Frequencies by its Value. ValueChanged
 * matches the picked text back to an entry and stores it as SelectedFrequency, and saving runs
 * UpdateCommand through BaseContentPage.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Membership;

[Route("/Membership/updatecontributionfrequency")]
public class UpdateContributionFrequencyPage : ViewModelComponent<UpdateContributionFrequencyViewModel>
{

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BaseContentPage>(0);
        __builder.AddAttribute(1, "ViewModel", ViewModel);
        __builder.AddAttribute(2, "UpdateFunction", (Func<Task>)(async () => await ViewModel.UpdateCommand.ExecuteAsync(null)));

        __builder.AddAttribute(3, "ChildContent", (RenderFragment)((__builder2 =>
        {
            __builder2.OpenElement(4, "div");
            __builder2.AddAttribute(5, "class", "content-card__content-container-margin-top content-card__content-container-margin-bottom");
            __builder2.AddAttribute(6, "b-3274d3gjzl");

            // Rebuilt on every render from Frequencies, so the choices follow the view model's
            // list; only each entry's Value is shown.
            var items = new List<ISelectableItem>(
                            ViewModel.Frequencies.Select(f => new SelectableItem { Name = f.Value }));

            __builder2.OpenComponent<TextField>(7);
            __builder2.AddAttribute(8, "Label", Resources.ContributionFrequency);
            __builder2.AddAttribute(9, "Value", ViewModel.SelectedFrequency.Value);
            __builder2.AddAttribute(10, "SelectableItems", items);
            __builder2.AddAttribute(11, "EntryIconType", Fusion.MobileHealthFund.Core.Models.EntryIconType.DropDownArrow);
            __builder2.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>((object)this, new Action<string>(ValueChanged)));

            __builder2.CloseComponent();

            __builder2.AddMarkupContent(13, "\n\n        ");
            __builder2.OpenElement(14, "p");
            __builder2.AddAttribute(15, "class", "font-title-2 center-text");
            __builder2.AddAttribute(16, "b-3274d3gjzl");
            // Shows "-" while IsCalculatedAmountBusy is true; otherwise it shows "$" followed by
            // CalculatedAmount in its default text form, with no currency formatting.
            __builder2.AddContent(17, $"Your payments will be {(ViewModel.IsCalculatedAmountBusy ? "-" : ("$" + ViewModel.CalculatedAmount))}");
            __builder2.CloseElement();
            __builder2.CloseElement();
        })));

        __builder.CloseComponent();
    }

    /// <summary>
    /// Maps the picked text back to a frequency. Blank or whitespace text is ignored, the first
    /// entry whose Value equals the text is taken, and it is assigned only when that Value is
    /// non-empty. For example, picking "Monthly" selects the first entry whose Value is "Monthly".
    /// </summary>
    void ValueChanged(string frequencyValue)
    {
        if (!string.IsNullOrWhiteSpace(frequencyValue))
        {
            var item = ViewModel.Frequencies.FirstOrDefault((f => f.Value == frequencyValue));
            if (!string.IsNullOrEmpty(item.Value))
            {
                ViewModel.SelectedFrequency = item;
            }
        }
    }
}
