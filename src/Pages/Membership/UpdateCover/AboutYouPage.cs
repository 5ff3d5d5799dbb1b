/*
 * Renders the about-you step of the update-cover flow inside a BaseFlowPage, with the back button
 * forced on, the step bar hidden and the sign-in help message off. The page asks one yes/no
 * question about hospital cover. Only while the stored answer is yes, it also asks a second
 * question that picks one of five income tiers. Every radio button writes straight into the view
 * model through HospitalQuestion or IncomeTier, and the markup is rebuilt from those two
 * view-model values on each render, so the view model decides which button shows as checked.
 * Moving on is handed to the view model's NextCommand through Next.
 */
using System;
using System.Threading.Tasks;
using Blazored.Modal;
using Blazored.Modal.Services;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Services;
using MobileHealthFund.Web.Shared;
using static MobileHealthFund.Web.Components.TextField;

namespace MobileHealthFund.Web.Pages.Membership.UpdateCover
{
    /// <summary>
    /// UpdateCover Page 8: About you.
    /// </summary>
    [Layout(typeof(MenuLayout))]
    [Route("/membership/updatecover/aboutyou")]
    public class AboutYouPage : ViewModelComponent<AboutYouViewModel>
    {
        [Inject] private IJSRuntime jsRuntime { get; set; }

        /// <summary>
        /// Each radio input exists in two variants, one carrying the checked attribute and one
        /// without it, and the view-model value picks which variant is emitted. The rendered
        /// selection therefore mirrors the view model rather than whatever the browser last
        /// recorded.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseFlowPage>(0);
            __builder.AddAttribute(1, "ViewModel", (Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel)ViewModel);
            // Next is passed as a Func<Task> so the flow page can await the view model's command
            // when the user moves forward.
            __builder.AddAttribute(
                2,
                "NextCommand",
                (Func<Task>)(Next));
            // These three flags tune the wrapper for this step: no sign-in help text, the back
            // button shown regardless, and no step bar.
            __builder.AddAttribute(3, "ShowSignInHelpMessage", (Boolean)(false));
            __builder.AddAttribute(4, "ForceShowBackButton", (Boolean)(true));
            __builder.AddAttribute(5, "HiddenStepBar", (Boolean)(true));
            __builder.AddAttribute(
                6,
                "ChildContent",
                (RenderFragment)(__builder2 =>
                {
                    // Everything below sits in one content-container div that is closed at the end
                    // of the fragment; sequence numbers restart at 0 because this fragment has its
                    // own builder.
                    __builder2.OpenElement(0, "div");
                    __builder2.AddAttribute(1, "class", "content-container");
                    __builder2.OpenElement(2, "div");
                    __builder2.AddAttribute(3, "class", "font-body");
                    __builder2.AddContent(4, Fusion.MobileHealthFund.Core.Resources.UpdateCoverHospitalCoverQuestion);
                    __builder2.CloseElement();
                    // These markup strings carry only the whitespace between blocks.
                    __builder2.AddMarkupContent(5, "\r\n\r\n        ");
                    __builder2.OpenElement(6, "div");
                    __builder2.AddAttribute(7, "class", "radio-container");
                    // The No button is checked exactly when HasHadHospitalCoverSince is false. The
                    // two branches use separate sequence ranges (8 to 14 and 15 to 22), so when
                    // the answer flips, the renderer swaps the input element instead of patching
                    // its attributes.
                    if (ViewModel.HasHadHospitalCoverSince)
                    {
                        __builder2.OpenElement(8, "input");
                        __builder2.AddAttribute(9, "type", "radio");
                        __builder2.AddAttribute(10, "name", "radioTiers");
                        __builder2.AddAttribute(11, "class", "radio-field");
                        __builder2.AddAttribute(12, "id", "0");
                        __builder2.AddAttribute(13, "Value", "No");
                        // The handler passes a constant false rather than reading the input's
                        // Value, so the stored answer does not depend on that string.
                        __builder2.AddAttribute(
                            14,
                            "onchange",
                            (Action)(() => this.HospitalQuestion(false)));
                        __builder2.CloseElement();
                    }
                    else
                    {
                        __builder2.OpenElement(15, "input");
                        __builder2.AddAttribute(16, "type", "radio");
                        __builder2.AddAttribute(17, "name", "radioTiers");
                        __builder2.AddAttribute(18, "class", "radio-field");
                        __builder2.AddAttribute(19, "id", "0");
                        __builder2.AddAttribute(20, "Value", "No");
                        // The attribute overload without a value adds checked as a boolean
                        // attribute, so this variant renders already selected.
                        __builder2.AddAttribute(21, "checked");
                        __builder2.AddAttribute(
                            22,
                            "onchange",
                            (Action)(() => this.HospitalQuestion(false)));
                        __builder2.CloseElement();
                    }
                    __builder2.OpenElement(23, "label");
                    __builder2.AddAttribute(24, "class", "font-body-medium");
                    // The for attribute matches the input id above, so clicking the No text
                    // selects that radio.
                    __builder2.AddAttribute(25, "for", "0");
                    __builder2.AddContent(26, Fusion.MobileHealthFund.Core.Resources.No);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(27, "\r\n\r\n        ");
                    __builder2.OpenElement(28, "div");
                    __builder2.AddAttribute(29, "class", "radio-container");
                    // This block mirrors the No block: Yes is checked when
                    // HasHadHospitalCoverSince is true. Both inputs share the name radioTiers, so
                    // the browser lets only one of them be selected at a time.
                    if (ViewModel.HasHadHospitalCoverSince)
                    {
                        __builder2.OpenElement(30, "input");
                        __builder2.AddAttribute(31, "type", "radio");
                        __builder2.AddAttribute(32, "name", "radioTiers");
                        __builder2.AddAttribute(33, "class", "radio-field");
                        __builder2.AddAttribute(34, "id", "111");
                        __builder2.AddAttribute(35, "Value", "Yes");
                        __builder2.AddAttribute(36, "checked");
                        // Choosing Yes stores true, and the income block below then appears on the
                        // next render.
                        __builder2.AddAttribute(
                            37,
                            "onchange",
                            (Action)(() => this.HospitalQuestion(true)));
                        __builder2.CloseElement();
                    }
                    else
                    {
                        __builder2.OpenElement(38, "input");
                        __builder2.AddAttribute(39, "type", "radio");
                        __builder2.AddAttribute(40, "name", "radioTiers");
                        __builder2.AddAttribute(41, "class", "radio-field");
                        __builder2.AddAttribute(42, "id", "111");
                        __builder2.AddAttribute(43, "Value", "Yes");
                        __builder2.AddAttribute(
                            44,
                            "onchange",
                            (Action)(() => this.HospitalQuestion(true)));
                        __builder2.CloseElement();
                    }
                    __builder2.OpenElement(45, "label");
                    __builder2.AddAttribute(46, "class", "font-body-medium");
                    __builder2.AddAttribute(47, "for", "111");
                    __builder2.AddContent(48, Fusion.MobileHealthFund.Core.Resources.Yes);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    // The income question is rendered only while the stored answer is yes.
                    // Switching back to No hides it, but HospitalQuestion does not touch
                    // IncomeTier, so an earlier tier choice stays in the view model.
                    if (ViewModel.HasHadHospitalCoverSince)
                    {
                        __builder2.OpenElement(49, "div");
                        __builder2.AddAttribute(50, "class", "font-body");
                        __builder2.AddContent(51, Fusion.MobileHealthFund.Core.Resources.WhatIsYourTotalHouseholdIncome);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(52, "\r\n            ");
                        __builder2.OpenElement(53, "div");
                        __builder2.AddAttribute(54, "class", "font-subheadline");
                        __builder2.AddContent(55, Fusion.MobileHealthFund.Core.Resources.UpdateCoverHouseholdIncomeDescription);
                        __builder2.CloseElement();
                        __builder2.OpenElement(56, "div");
                        __builder2.AddAttribute(57, "class", "radio-container");
                        // Each income option compares IncomeTier with a fixed number from 0 to 4.
                        // A null IncomeTier matches none of the five comparisons, so no income
                        // button is checked until the user picks one.
                        if (ViewModel.IncomeTier == 0)
                        {
                            __builder2.OpenElement(58, "input");
                            __builder2.AddAttribute(59, "type", "radio");
                            __builder2.AddAttribute(60, "name", "radioIncomeTiers");
                            __builder2.AddAttribute(61, "class", "radio-field");
                            __builder2.AddAttribute(62, "id", "12");
                            __builder2.AddAttribute(63, "Value", "0");
                            __builder2.AddAttribute(64, "checked");
                            // Tier 0 belongs to the option labelled $90,000 or less. The income
                            // radios share the name radioIncomeTiers, which keeps them in a
                            // separate group from the hospital question.
                            __builder2.AddAttribute(
                                65,
                                "onchange",
                                (Action)(() => this.IncomeTier(0)));
                            __builder2.CloseElement();
                        }
                        else
                        {
                            __builder2.OpenElement(66, "input");
                            __builder2.AddAttribute(67, "type", "radio");
                            __builder2.AddAttribute(68, "name", "radioIncomeTiers");
                            __builder2.AddAttribute(69, "class", "radio-field");
                            __builder2.AddAttribute(70, "id", "12");
                            __builder2.AddAttribute(71, "Value", "0");
                            __builder2.AddAttribute(
                                72,
                                "onchange",
                                (Action)(() => this.IncomeTier(0)));
                            __builder2.CloseElement();
                        }
                        // The dollar ranges are fixed markup text, while the other labels come
                        // from Resources; the for attribute ties each label to the input id of its
                        // tier.
                        __builder2.AddMarkupContent(73, "<label class=\"font-body-medium\" for=\"12\">\r\n                    $90,000 or less\r\n                </label>");
                        __builder2.CloseElement();
                        __builder2.OpenElement(74, "div");
                        __builder2.AddAttribute(75, "class", "radio-container");
                        // Tier 1 is the $90,001 - $105,000 option and follows the same checked and
                        // unchecked pattern as tier 0.
                        if (ViewModel.IncomeTier == 1)
                        {
                            __builder2.OpenElement(76, "input");
                            __builder2.AddAttribute(77, "type", "radio");
                            __builder2.AddAttribute(78, "name", "radioIncomeTiers");
                            __builder2.AddAttribute(79, "class", "radio-field");
                            __builder2.AddAttribute(80, "id", "13");
                            __builder2.AddAttribute(81, "Value", "1");
                            __builder2.AddAttribute(82, "checked");
                            __builder2.AddAttribute(
                                83,
                                "onchange",
                                (Action)(() => this.IncomeTier(1)));
                            __builder2.CloseElement();
                        }
                        else
                        {
                            __builder2.OpenElement(84, "input");
                            __builder2.AddAttribute(85, "type", "radio");
                            __builder2.AddAttribute(86, "name", "radioIncomeTiers");
                            __builder2.AddAttribute(87, "class", "radio-field");
                            __builder2.AddAttribute(88, "id", "13");
                            __builder2.AddAttribute(89, "Value", "1");
                            __builder2.AddAttribute(
                                90,
                                "onchange",
                                (Action)(() => this.IncomeTier(1)));
                            __builder2.CloseElement();
                        }
                        __builder2.AddMarkupContent(91, "<label class=\"font-body-medium\" for=\"13\">\r\n                    $90,001 - $105,000\r\n                </label>");
                        __builder2.CloseElement();
                        __builder2.OpenElement(92, "div");
                        __builder2.AddAttribute(93, "class", "radio-container");
                        // Tier 2 is the $105,001 - $140,000 option.
                        if (ViewModel.IncomeTier == 2)
                        {
                            __builder2.OpenElement(94, "input");
                            __builder2.AddAttribute(95, "type", "radio");
                            __builder2.AddAttribute(96, "name", "radioIncomeTiers");
                            __builder2.AddAttribute(97, "class", "radio-field");
                            __builder2.AddAttribute(98, "id", "14");
                            __builder2.AddAttribute(99, "Value", "2");
                            __builder2.AddAttribute(100, "checked");
                            __builder2.AddAttribute(
                                101,
                                "onchange",
                                (Action)(() => this.IncomeTier(2)));
                            __builder2.CloseElement();
                        }
                        else
                        {
                            __builder2.OpenElement(102, "input");
                            __builder2.AddAttribute(103, "type", "radio");
                            __builder2.AddAttribute(104, "name", "radioIncomeTiers");
                            __builder2.AddAttribute(105, "class", "radio-field");
                            __builder2.AddAttribute(106, "id", "14");
                            __builder2.AddAttribute(107, "Value", "2");
                            __builder2.AddAttribute(
                                108,
                                "onchange",
                                (Action)(() => this.IncomeTier(2)));
                            __builder2.CloseElement();
                        }
                        __builder2.AddMarkupContent(109, "<label class=\"font-body-medium\" for=\"14\">\r\n                    $105,001 - $140,000\r\n                </label>");
                        __builder2.CloseElement();
                        __builder2.OpenElement(110, "div");
                        __builder2.AddAttribute(111, "class", "radio-container");
                        // Tier 3 is the $140,001 or more option, the highest dollar band listed.
                        if (ViewModel.IncomeTier == 3)
                        {
                            __builder2.OpenElement(112, "input");
                            __builder2.AddAttribute(113, "type", "radio");
                            __builder2.AddAttribute(114, "name", "radioIncomeTiers");
                            __builder2.AddAttribute(115, "class", "radio-field");
                            __builder2.AddAttribute(116, "id", "15");
                            __builder2.AddAttribute(117, "Value", "3");
                            __builder2.AddAttribute(118, "checked");
                            __builder2.AddAttribute(
                                119,
                                "onchange",
                                (Action)(() => this.IncomeTier(3)));
                            __builder2.CloseElement();
                        }
                        else
                        {
                            __builder2.OpenElement(120, "input");
                            __builder2.AddAttribute(121, "type", "radio");
                            __builder2.AddAttribute(122, "name", "radioIncomeTiers");
                            __builder2.AddAttribute(123, "class", "radio-field");
                            __builder2.AddAttribute(124, "id", "15");
                            __builder2.AddAttribute(125, "Value", "3");
                            __builder2.AddAttribute(
                                126,
                                "onchange",
                                (Action)(() => this.IncomeTier(3)));
                            __builder2.CloseElement();
                        }
                        __builder2.AddMarkupContent(127, "<label class=\"font-body-medium\" for=\"15\">\r\n                    $140,001 or more\r\n                </label>");
                        __builder2.CloseElement();
                        __builder2.OpenElement(128, "div");
                        __builder2.AddAttribute(129, "class", "radio-container");
                        // Tier 4 is checked under the same rule as the bands, but its label is a
                        // resource string rather than a dollar range. Because it shares
                        // radioIncomeTiers, picking it clears any band selection in the browser.
                        if (ViewModel.IncomeTier == 4)
                        {
                            __builder2.OpenElement(130, "input");
                            __builder2.AddAttribute(131, "type", "radio");
                            __builder2.AddAttribute(132, "name", "radioIncomeTiers");
                            __builder2.AddAttribute(133, "class", "radio-field");
                            __builder2.AddAttribute(134, "id", "16");
                            __builder2.AddAttribute(135, "Value", "4");
                            __builder2.AddAttribute(136, "checked");
                            __builder2.AddAttribute(
                                137,
                                "onchange",
                                (Action)(() => this.IncomeTier(4)));
                            __builder2.CloseElement();
                        }
                        else
                        {
                            __builder2.OpenElement(138, "input");
                            __builder2.AddAttribute(139, "type", "radio");
                            __builder2.AddAttribute(140, "name", "radioIncomeTiers");
                            __builder2.AddAttribute(141, "class", "radio-field");
                            __builder2.AddAttribute(142, "id", "16");
                            __builder2.AddAttribute(143, "Value", "4");
                            __builder2.AddAttribute(
                                144,
                                "onchange",
                                (Action)(() => this.IncomeTier(4)));
                            __builder2.CloseElement();
                        }
                        __builder2.OpenElement(145, "label");
                        __builder2.AddAttribute(146, "class", "font-body-medium");
                        __builder2.AddAttribute(147, "for", "16");
                        __builder2.AddContent(148, Fusion.MobileHealthFund.Core.Resources.IdontWantToClaimTheGovernmentRebate);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                    // This closes the content-container div opened at the start of the fragment.
                    __builder2.CloseElement();
                }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// This page does no checking of either answer before awaiting the view model's
        /// NextCommand; any such check lives in that command.
        /// </summary>
        private async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync();
        }

        /// <summary>
        /// Both hospital-question radios call this with a constant. It sets only the flag and
        /// leaves IncomeTier as it was.
        /// </summary>
        public void HospitalQuestion(bool value)
        {
            ViewModel.HasHadHospitalCoverSince = value;
        }

        /// <summary>
        /// Stores the chosen tier; the last income option, declining the rebate, stores 4.
        /// </summary>
        public void IncomeTier(int? value)
        {
            // From this page's handlers the value is always between 0 and 4; nothing here sets it
            // back to null.
            ViewModel.IncomeTier = value;
        }
    }
}
