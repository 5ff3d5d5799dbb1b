/*
 * Renders the card request summary step: a review animation, a list of the people the card is for
 * and the postal address, all inside the shared content page. Pressing that page's next button,
 * labelled with the place-order text, runs the view model's order command through NextClicked.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using CoreResources = Fusion.MobileHealthFund.Core.Resources;

namespace MobileHealthFund.Web.Pages.Membership;

[Route("/Membership/requestcardsummary")]
public class RequestCardSummaryPage : ViewModelComponent<RequestCardSummaryViewModel>
{
    /// <summary>
    /// Builds the "card for" value as HTML. Each FullName is HTML-encoded, and every name except
    /// the last gets " &lt;br/&gt;" appended. For example, people "Ann" and "Bo" give "Ann
    /// &lt;br/&gt;Bo", and an empty list gives "". Encoding matters because the list item below
    /// renders this value as markup.
    /// </summary>
    private string name
    {
        get
        {
            string nameString = "";
            for (int i = 0; i < ViewModel.People.Count(); i++)
            {
                if (i == ViewModel.People.Count() - 1)
                {
                    nameString += WebUtility.HtmlEncode(ViewModel.People[i].FullName);
                }
                else
                {
                    nameString += WebUtility.HtmlEncode(ViewModel.People[i].FullName) + " <br/>";
                }
            }
            return nameString;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BaseContentPage>(0);
        __builder.AddAttribute(1, "ViewModel", ViewModel);
        __builder.AddAttribute(2, "UpdateFunction", new Func<Task>(NextClicked));
        __builder.AddAttribute(3, "NextBtnText", CoreResources.PlaceOrder);
        __builder.AddAttribute(4, "HideBackBtn", false);
        __builder.AddAttribute(5, "ChildContent", (RenderFragment)(builder =>
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "review-image-div");
            builder.OpenComponent<Animation>(8);
            builder.AddAttribute(9, "Autoplay", true);
            builder.AddAttribute(10, "Delay", 200);
            builder.AddAttribute(11, "AnimationName", "review");
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<ListItem>(12);
            builder.AddAttribute(13, "Label", CoreResources.CardFor);
            // IsHtmlMarkUp tells the list item to treat the joined names as markup, so the line
            // breaks show as breaks rather than text.
            builder.AddAttribute(14, "Value", name);
            builder.AddAttribute(15, "IsHtmlMarkUp", true);
            builder.CloseComponent();

            builder.OpenComponent<ListItem>(16);
            builder.AddAttribute(17, "Label", CoreResources.PostalAddress);
            // Falls back to the literal "No address" when PostalAddress or its Formatted text is
            // null.
            builder.AddAttribute(18, "Value", ViewModel.PostalAddress?.Formatted ?? "No address");
            builder.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Passed to the content page as UpdateFunction and awaits the order command, so the page sees
    /// the work finish.
    /// </summary>
    private async Task NextClicked()
    {
        await this.ViewModel.PlaceOrderCommand.ExecuteAsync();
    }
}
