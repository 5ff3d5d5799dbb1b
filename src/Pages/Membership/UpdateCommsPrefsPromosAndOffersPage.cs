/*
 * Renders a page where a member chooses which channels (email, SMS, post) may carry promotional
 * offers for three product areas: health insurance, optical and dental. Its content is wrapped in
 * BaseContentPage, which receives the view model and the inherited UpdateClicked as its update
 * action, so saving happens in the base class rather than on this page. Each of the nine
 * checkboxes is two-way bound to one boolean on ViewModel.CommsPrefs. A checkbox is disabled when
 * the member lacks the matching contact detail. A warning alert linking to contact details appears
 * whenever any of the three details is missing, and nothing inside the page body is emitted while
 * the view model reports it is busy.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using Alert = MobileHealthFund.Web.Shared.Alert;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MobileHealthFund.Web.Pages.Membership;

[Layout(typeof(MenuLayout))]
[Route("/Membership/updatepromosofferscommsprefs")]
public class UpdateCommsPrefsPromosAndOffersPage : AbstractUpdateCommsPrefs<UpdatePromosOffersCommsPrefs>
{
    /// <summary>
    /// The render tree is built by hand. The integer on each builder call is the sequence number
    /// Blazor uses to match frames between renders, so each number must stay tied to its call site
    /// and unique within the method. When adding or moving calls, keep the numbers in source order.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BaseContentPage>(0);
        __builder.AddAttribute(1, "AddTopMargin", true);
        __builder.AddAttribute(2, "AddBottomMargin", true);
        __builder.AddAttribute(3, "ViewModel", ViewModel);
        // The Update button text comes from Resources.Update. Clicking it runs the base class's
        // UpdateClicked, which persists whatever the checkboxes have written into CommsPrefs.
        __builder.AddAttribute(4, "UpdateFunction", (Func<Task>)(() => base.UpdateClicked()));
        __builder.AddAttribute(5, "NextBtnText", Resources.Update);
        __builder.AddAttribute(6, "ContentPaddingDisabled", false);
        __builder.AddAttribute(7, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder2)
        {
            // This delegate runs again on every render. While IsBusy is true the body stays empty,
            // and once it clears the checkboxes reappear showing the current CommsPrefs values.
            if (!ViewModel.IsBusy)
            {
                __builder2.OpenElement(8, "p");
                __builder2.AddAttribute(9, "class", "font-headline");
                __builder2.AddContent(10, Resources.MembershipCommsPrefsEditPromotionsOffersQuestion);
                __builder2.CloseElement();
                // The alert appears if at least one contact method is absent. For example,
                // HasEmail true, HasMobile false and HasAddress true still shows the alert, and
                // all three SMS boxes below render disabled.
                if (!(ViewModel.HasEmail && ViewModel.HasMobile && ViewModel.HasAddress))
                {
                    __builder2.OpenElement(11, "div");
                    __builder2.AddAttribute(12, "id", "alert-container-div");
                    __builder2.OpenComponent<Alert>(13);
                    __builder2.AddAttribute(14, "HasIcon", false);
                    // The warning wording comes from GetContactMethodsAlert in the base class, so
                    // this page does not decide which missing details are named.
                    __builder2.AddAttribute(15, "Text", GetContactMethodsAlert());
                    // Alert takes a plain Action, so the async navigation is wrapped in an async
                    // delegate. The alert fires it and does not await its completion.
                    __builder2.AddAttribute(16, "LinkCommand", (Action)async delegate
                    {
                        await NavigateContactDetails();
                    });
                    __builder2.AddAttribute(17, "LinkLabel", Resources.ContactDetails);
                    __builder2.AddAttribute(18, "Style", AlertStyle.Warning);
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }
                // This id links the fieldset's aria-labelledby to the h3 heading below. Each of
                // the three groups uses a different id so that their labels do not collide on the
                // same page.
                string healthInsuranceLegendId = "healthinsurance_legend";
                __builder2.OpenElement(19, "fieldset");
                __builder2.AddAttribute(20, "class", "checkbox-group checkbox-group--3col");
                __builder2.AddAttribute(21, "aria-labelledby", healthInsuranceLegendId);
                __builder2.OpenElement(22, "h3");
                __builder2.AddAttribute(23, "id", healthInsuranceLegendId);
                __builder2.AddContent(24, Resources.MembershipCommsPrefsLabelHealthInsurance);
                __builder2.CloseElement();
                // This emits literal whitespace between the heading and the checkbox items,
                // matching the spacing the markup layout expects.
                __builder2.AddMarkupContent(25, "\n\n            ");
                __builder2.OpenComponent<CheckBoxItem>(26);
                // Only interaction is disabled here. IsChecked is still read from CommsPrefs, so a
                // stored true stays shown as ticked even when the member has no email.
                __builder2.AddAttribute(27, "IsDisabled", !ViewModel.HasEmail);
                __builder2.AddAttribute(28, "IsChecked", ViewModel.CommsPrefs.PromoEmail);
                // The callback writes the new value straight into CommsPrefs. Because the callback
                // is created with this page as its receiver, the page re-renders after each
                // change.
                __builder2.AddAttribute(29, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.CommsPrefs.PromoEmail = __value));
                __builder2.AddAttribute(30, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder3)
                {
                    __builder3.AddContent(31, Resources.Email);
                });
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(32, "\n\n            ");
                // This box is disabled when there is no mobile, using the same pattern as the
                // email box above.
                __builder2.OpenComponent<CheckBoxItem>(33);
                __builder2.AddAttribute(34, "IsDisabled", !ViewModel.HasMobile);
                __builder2.AddAttribute(35, "IsChecked", ViewModel.CommsPrefs.PromoSms);
                __builder2.AddAttribute(36, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.CommsPrefs.PromoSms = __value));
                __builder2.AddAttribute(37, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder3)
                {
                    __builder3.AddContent(38, Resources.SMS);
                });
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(39, "\n\n            ");
                // This box is disabled when there is no postal address, mirroring the email and
                // SMS boxes.
                __builder2.OpenComponent<CheckBoxItem>(40);
                __builder2.AddAttribute(41, "IsDisabled", !ViewModel.HasAddress);
                __builder2.AddAttribute(42, "IsChecked", ViewModel.CommsPrefs.PromoPost);
                __builder2.AddAttribute(43, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.CommsPrefs.PromoPost = __value));
                __builder2.AddAttribute(44, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder3)
                {
                    __builder3.AddContent(45, Resources.Post);
                });
                __builder2.CloseComponent();
                __builder2.CloseElement();
                // The optical group repeats the health insurance layout. The channel-to-contact
                // mapping is the same (email needs HasEmail, SMS needs HasMobile, post needs
                // HasAddress), but the boxes bind to the Optical* properties.
                string opticalLegendId = "optical_legend";
                __builder2.OpenElement(46, "fieldset");
                __builder2.AddAttribute(47, "class", "checkbox-group checkbox-group--3col");
                __builder2.AddAttribute(48, "aria-labelledby", opticalLegendId);
                __builder2.OpenElement(49, "h3");
                __builder2.AddAttribute(50, "id", opticalLegendId);
                __builder2.AddContent(51, Resources.MembershipCommsPrefsLabelOptical);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(52, "\n\n            ");
                // A change here affects only the OpticalPromoEmail property, independently of the
                // health insurance and dental email choices.
                __builder2.OpenComponent<CheckBoxItem>(53);
                __builder2.AddAttribute(54, "IsDisabled", !ViewModel.HasEmail);
                __builder2.AddAttribute(55, "IsChecked", ViewModel.CommsPrefs.OpticalPromoEmail);
                __builder2.AddAttribute(56, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.CommsPrefs.OpticalPromoEmail = __value));
                __builder2.AddAttribute(57, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder3)
                {
                    __builder3.AddContent(58, Resources.Email);
                });
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(59, "\n\n            ");
                __builder2.OpenComponent<CheckBoxItem>(60);
                __builder2.AddAttribute(61, "IsDisabled", !ViewModel.HasMobile);
                __builder2.AddAttribute(62, "IsChecked", ViewModel.CommsPrefs.OpticalPromoSms);
                __builder2.AddAttribute(63, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.CommsPrefs.OpticalPromoSms = __value));
                __builder2.AddAttribute(64, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder3)
                {
                    __builder3.AddContent(65, Resources.SMS);
                });
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(66, "\n\n            ");
                __builder2.OpenComponent<CheckBoxItem>(67);
                __builder2.AddAttribute(68, "IsDisabled", !ViewModel.HasAddress);
                __builder2.AddAttribute(69, "IsChecked", ViewModel.CommsPrefs.OpticalPromoPost);
                __builder2.AddAttribute(70, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.CommsPrefs.OpticalPromoPost = __value));
                __builder2.AddAttribute(71, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder3)
                {
                    __builder3.AddContent(72, Resources.Post);
                });
                __builder2.CloseComponent();
                __builder2.CloseElement();
                // The dental group follows the same three-channel pattern, bound to the Dental*
                // properties. It is the last of the three fieldsets.
                string dentalLegendId = "dental_legend";
                __builder2.OpenElement(73, "fieldset");
                __builder2.AddAttribute(74, "class", "checkbox-group checkbox-group--3col");
                __builder2.AddAttribute(75, "aria-labelledby", dentalLegendId);
                __builder2.OpenElement(76, "h3");
                __builder2.AddAttribute(77, "id", dentalLegendId);
                __builder2.AddContent(78, Resources.MembershipCommsPrefsLabelDental);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(79, "\n\n            ");
                __builder2.OpenComponent<CheckBoxItem>(80);
                __builder2.AddAttribute(81, "IsDisabled", !ViewModel.HasEmail);
                __builder2.AddAttribute(82, "IsChecked", ViewModel.CommsPrefs.DentalPromoEmail);
                __builder2.AddAttribute(83, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.CommsPrefs.DentalPromoEmail = __value));
                __builder2.AddAttribute(84, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder3)
                {
                    __builder3.AddContent(85, Resources.Email);
                });
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(86, "\n\n            ");
                __builder2.OpenComponent<CheckBoxItem>(87);
                __builder2.AddAttribute(88, "IsDisabled", !ViewModel.HasMobile);
                __builder2.AddAttribute(89, "IsChecked", ViewModel.CommsPrefs.DentalPromoSms);
                __builder2.AddAttribute(90, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.CommsPrefs.DentalPromoSms = __value));
                __builder2.AddAttribute(91, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder3)
                {
                    __builder3.AddContent(92, Resources.SMS);
                });
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(93, "\n\n            ");
                __builder2.OpenComponent<CheckBoxItem>(94);
                __builder2.AddAttribute(95, "IsDisabled", !ViewModel.HasAddress);
                __builder2.AddAttribute(96, "IsChecked", ViewModel.CommsPrefs.DentalPromoPost);
                __builder2.AddAttribute(97, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.CommsPrefs.DentalPromoPost = __value));
                __builder2.AddAttribute(98, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder3)
                {
                    __builder3.AddContent(99, Resources.Post);
                });
                __builder2.CloseComponent();
                // This closes the dental fieldset. The ChildContent delegate ends just after, so
                // no other form controls follow.
                __builder2.CloseElement();
            }
        });
        // This closes BaseContentPage. Everything built above reached it either as an attribute or
        // as its ChildContent fragment.
        __builder.CloseComponent();
    }
}
