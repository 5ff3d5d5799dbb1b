/*
 * Shows a member's current communication preferences in three read-only sections: service and
 * cover, promotions and offers, and research surveys. Each section has an edit button that runs
 * its own view-model command. The displayed text comes from the boolean flags on
 * ViewModel.CommsPrefs through computed properties, which are evaluated again on every render.
 * Everything is wrapped in BaseContentPage, which receives the covered people for a header
 * selector and reports the chosen one back through UpdateMemberOnWebCommand. While
 * ViewModel.IsBusy is true, only the wrapper renders.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using Microsoft.AspNetCore.Components;

namespace MobileHealthFund.Web.Pages.Membership;

[Route("/Membership/commsprefs")]
[Layout(typeof(MenuLayout))]
public class CommsPrefsPage : ViewModelComponent<CommsPrefsViewModel>
{
    /// <summary>
    /// When MshipEmail is set, service messages show as email and SMS together; otherwise they show
    /// as post alone. No flag combination here produces email without SMS.
    /// </summary>
    public string ServicesAndCover
    {
        get =>
            ViewModel.CommsPrefs.MshipEmail
            ? string.Format("{0} & {1}", Resources.Email, Resources.SMS)
            : Resources.Post;
    }

    /// <summary>
    /// Each promo property recomputes its text from the current flags on every read, so there is
    /// nothing to keep in sync after the view model changes.
    /// </summary>
    public string PromoHealthInsurance
    {
        get => GetPromoHealthInsurance();
    }

    public string PromoOptical
    {
        get => GetPromoOptical();
    }

    public string PromoDental
    {
        get => GetPromoDental();
    }

    /// <summary>
    /// Shows the localized accept or decline wording, depending only on the Research flag.
    /// </summary>
    public string Research
    {
        get =>
            ViewModel.CommsPrefs.Research
                ? Resources.MembershipCommsPrefsEditResearchSurveyAccept
                : Resources.MembershipCommsPrefsEditResearchSurveyDecline;
    }

    /// <summary>
    /// Collects the health-insurance promotion channels in the fixed order email, SMS, post. For
    /// example, PromoEmail and PromoPost set without PromoSms gives "Email &amp; Post".
    /// </summary>
    private string GetPromoHealthInsurance()
    {
        var promos = new List<string>();
        if (ViewModel.CommsPrefs.PromoEmail)
        {
            promos.Add(Resources.Email);
        }
        if (ViewModel.CommsPrefs.PromoSms)
        {
            promos.Add(Resources.SMS);
        }
        if (ViewModel.CommsPrefs.PromoPost)
        {
            promos.Add(Resources.Post);
        }
        return FormatSelectedOptions(promos);
    }

    /// <summary>
    /// Same pattern as the health-insurance promos, but reads the optical flags, so the three
    /// sections can differ.
    /// </summary>
    private string GetPromoOptical()
    {
        var promos = new List<string>();
        if (ViewModel.CommsPrefs.OpticalPromoEmail)
        {
            promos.Add(Resources.Email);
        }
        if (ViewModel.CommsPrefs.OpticalPromoSms)
        {
            promos.Add(Resources.SMS);
        }
        if (ViewModel.CommsPrefs.OpticalPromoPost)
        {
            promos.Add(Resources.Post);
        }
        return FormatSelectedOptions(promos);
    }

    /// <summary>
    /// Same pattern again, reading the dental flags.
    /// </summary>
    private string GetPromoDental()
    {
        var promos = new List<string>();
        if (ViewModel.CommsPrefs.DentalPromoEmail)
        {
            promos.Add(Resources.Email);
        }
        if (ViewModel.CommsPrefs.DentalPromoSms)
        {
            promos.Add(Resources.SMS);
        }
        if (ViewModel.CommsPrefs.DentalPromoPost)
        {
            promos.Add(Resources.Post);
        }
        return FormatSelectedOptions(promos);
    }

    /// <summary>
    /// Unlike the helper in AbstractUpdateCommsPrefs, the final separator is a literal " &amp; "
    /// rather than Resources.And. For example, three channels give "Email, SMS &amp; Post". With no
    /// channels the result is empty, so the label shows no value.
    /// </summary>
    private static string FormatSelectedOptions(List<string> options) =>
        options.Count switch
        {
            0 => string.Empty,
            1 => options[0],
            _ => string.Join(", ", options.Take(options.Count - 1)) + " & " + options.Last()
        };

    /// <summary>
    /// Each edit handler only runs the section's asynchronous command; any navigation or dialog is
    /// left to the view model.
    /// </summary>
    private async Task ClickEditServicesCover() => await ViewModel.UpdateServiceCoverCommand.ExecuteAsync(null);

    private async Task ClickEditPromosOffers() => await ViewModel.UpdatePromosOffersCommand.ExecuteAsync(null);

    private async Task ClickEditResearchSurvey() => await ViewModel.UpdateResearchSurveyCommand.ExecuteAsync(null);

    /// <summary>
    /// Receives the int from BaseContentPage's OnHeaderSelected callback and passes it to
    /// UpdateMemberOnWebCommand, which runs synchronously.
    /// </summary>
    private void UpdateSelectedHeaderItem(int personId) => ViewModel.UpdateMemberOnWebCommand.Execute(personId);

    /// <summary>
    /// Builds the markup directly with RenderTreeBuilder. The integer passed to each call is a
    /// sequence number that Blazor uses to match frames between renders. The numbers should stay
    /// unique and in source order, so any element added later needs its own new numbers.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BaseContentPage>(0);
        __builder.AddAttribute(1, "ViewModel", ViewModel);
        // The selector items are keyed by PersonId as text and show GivenName. If Membership or
        // CoveredPeople is null, the attribute is null. A repeated PersonId would make
        // ToDictionary throw.
        __builder.AddAttribute(2, "HeaderSelectorItems", ViewModel.Membership?.CoveredPeople?.ToDictionary(p => p.PersonId.ToString(), p => p.GivenName));
        // The selected key is null when no person is selected; otherwise it is the same string
        // form used for the dictionary keys.
        __builder.AddAttribute(3, "SelectedHeaderItem", ViewModel.SelectedPerson?.PersonId.ToString());
        // Passing this as the callback receiver makes Blazor re-render this page after the handler
        // runs.
        __builder.AddAttribute(4, "OnHeaderSelected", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, UpdateSelectedHeaderItem));
        __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
            // While the view model is busy, the child content is empty, so CommsPrefs and the
            // computed properties are not read during that time.
            if (!ViewModel.IsBusy)
            {
                // Service-and-cover section: a heading with an edit button beside it, two
                // explanatory captions, and the current channel.
                __builder2.OpenElement(6, "div");
                __builder2.AddAttribute(7, "class", "heading__container");
                __builder2.AddAttribute(8, "b-41x3knfxsd");
                __builder2.OpenElement(9, "h3");
                __builder2.AddAttribute(10, "b-41x3knfxsd");
                __builder2.AddContent(11, Resources.MembershipCommsPrefsServiceCover);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(12, "\n            ");
                __builder2.OpenElement(13, "button");
                __builder2.AddAttribute(14, "aria-label", "Edit ");
                __builder2.AddAttribute(15, "title", "Edit ");
                __builder2.AddAttribute(16, "class", "custom-label__button | u-focus-keyboard--button");
                __builder2.AddAttribute(17, "type", "button");
                // The async lambda awaits the command, so the page re-renders once it completes,
                // because this page is the receiver.
                __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(18, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => {
                    await ClickEditServicesCover();
                }));
                __builder2.AddAttribute(19, "b-41x3knfxsd");
                __builder2.OpenElement(20, "svg");
                __builder2.AddAttribute(21, "alt");
                __builder2.AddAttribute(22, "height", "20");
                __builder2.AddAttribute(23, "width", "20");
                __builder2.AddAttribute(24, "b-41x3knfxsd");
                __builder2.OpenElement(25, "use");
                // All three edit buttons use the same icon, resolved through AssetHelper.
                __builder2.AddAttribute(26, "href", AssetHelper.GetSvgPath("ui_edit"));
                __builder2.AddAttribute(27, "b-41x3knfxsd");
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.OpenElement(28, "p");
                __builder2.AddAttribute(29, "class", "font-caption-1");
                __builder2.AddAttribute(30, "b-41x3knfxsd");
                __builder2.AddContent(31, Resources.MembershipCommsPrefsServiceCoverDescription);
                __builder2.CloseElement();
                __builder2.OpenElement(32, "p");
                __builder2.AddAttribute(33, "class", "font-caption-1");
                __builder2.AddAttribute(34, "b-41x3knfxsd");
                __builder2.AddContent(35, Resources.MembershipCommsPrefsServiceCoverNote);
                __builder2.CloseElement();
                // The value comes from ServicesAndCover, so it reflects MshipEmail at render time.
                __builder2.OpenComponent<CustomLabel>(36);
                __builder2.AddAttribute(37, "Label", (string)Resources.MembershipCommsPrefsLabelContactMeVia);
                __builder2.AddAttribute(38, "Value", (string?)ServicesAndCover);
                __builder2.CloseComponent();
                // Promotions-and-offers section, built with the same heading and button structure
                // as the first section.
                __builder2.OpenElement(39, "div");
                __builder2.AddAttribute(40, "class", "heading__container");
                __builder2.AddAttribute(41, "b-41x3knfxsd");
                __builder2.OpenElement(42, "h3");
                __builder2.AddAttribute(43, "b-41x3knfxsd");
                __builder2.AddContent(44, Resources.MembershipCommsPrefsPromotionsOffers);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(45, "\n            ");
                __builder2.OpenElement(46, "button");
                __builder2.AddAttribute(47, "aria-label", "Edit ");
                __builder2.AddAttribute(48, "title", "Edit ");
                __builder2.AddAttribute(49, "class", "custom-label__button | u-focus-keyboard--button");
                __builder2.AddAttribute(50, "type", "button");
                // Opens the promotions editor; a single button covers the health-insurance,
                // optical and dental promotions together.
                __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(51, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => {
                    await ClickEditPromosOffers();
                }));
                __builder2.AddAttribute(52, "b-41x3knfxsd");
                __builder2.OpenElement(53, "svg");
                __builder2.AddAttribute(54, "alt");
                __builder2.AddAttribute(55, "height", "20");
                __builder2.AddAttribute(56, "width", "20");
                __builder2.AddAttribute(57, "b-41x3knfxsd");
                __builder2.OpenElement(58, "use");
                __builder2.AddAttribute(59, "href", AssetHelper.GetSvgPath("ui_edit"));
                __builder2.AddAttribute(60, "b-41x3knfxsd");
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.OpenElement(61, "p");
                __builder2.AddAttribute(62, "class", "font-caption-1");
                __builder2.AddAttribute(63, "b-41x3knfxsd");
                __builder2.AddContent(64, Resources.MembershipCommsPrefsPromotionsOffersDescription);
                __builder2.CloseElement();
                // One label each for health insurance, optical and dental. Any of them may show an
                // empty value when none of its channels are set.
                __builder2.OpenComponent<CustomLabel>(65);
                __builder2.AddAttribute(66, "Label", (string)Resources.MembershipCommsPrefsLabelHealthInsurance);
                __builder2.AddAttribute(67, "Value", (string?)PromoHealthInsurance);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(68, "\n        ");
                __builder2.OpenComponent<CustomLabel>(69);
                __builder2.AddAttribute(70, "Label", (string)Resources.MembershipCommsPrefsLabelOptical);
                __builder2.AddAttribute(71, "Value", (string?)PromoOptical);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(72, "\n        ");
                __builder2.OpenComponent<CustomLabel>(73);
                __builder2.AddAttribute(74, "Label", (string)Resources.MembershipCommsPrefsLabelDental);
                __builder2.AddAttribute(75, "Value", (string?)PromoDental);
                __builder2.CloseComponent();
                // Research-surveys section, using the same heading, button and caption structure.
                __builder2.OpenElement(76, "div");
                __builder2.AddAttribute(77, "class", "heading__container");
                __builder2.AddAttribute(78, "b-41x3knfxsd");
                __builder2.OpenElement(79, "h3");
                __builder2.AddAttribute(80, "b-41x3knfxsd");
                __builder2.AddContent(81, Resources.MembershipCommsPrefsResearchSurveys);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(82, "\n            ");
                __builder2.OpenElement(83, "button");
                __builder2.AddAttribute(84, "aria-label", "Edit ");
                __builder2.AddAttribute(85, "title", "Edit ");
                __builder2.AddAttribute(86, "class", "custom-label__button | u-focus-keyboard--button");
                __builder2.AddAttribute(87, "type", "button");
                __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(88, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => {
                    await ClickEditResearchSurvey();
                }));
                __builder2.AddAttribute(89, "b-41x3knfxsd");
                __builder2.OpenElement(90, "svg");
                __builder2.AddAttribute(91, "alt");
                __builder2.AddAttribute(92, "height", "20");
                __builder2.AddAttribute(93, "width", "20");
                __builder2.AddAttribute(94, "b-41x3knfxsd");
                __builder2.OpenElement(95, "use");
                __builder2.AddAttribute(96, "href", AssetHelper.GetSvgPath("ui_edit"));
                __builder2.AddAttribute(97, "b-41x3knfxsd");
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.OpenElement(98, "p");
                __builder2.AddAttribute(99, "class", "font-caption-1");
                __builder2.AddAttribute(100, "b-41x3knfxsd");
                __builder2.AddContent(101, Resources.MembershipCommsPrefsResearchSurveysDescription);
                __builder2.CloseElement();
                // Shows the accept or decline text chosen by the Research property.
                __builder2.OpenComponent<CustomLabel>(102);
                __builder2.AddAttribute(103, "Label", (string)Resources.MembershipCommsPrefsLabelResearchParticipate);
                __builder2.AddAttribute(104, "Value", (string?)Research);
                __builder2.CloseComponent();
            }
        }));
        // Closes the BaseContentPage opened at the top of the method. The builder needs every open
        // call matched by a close call.
        __builder.CloseComponent();
    }

}
