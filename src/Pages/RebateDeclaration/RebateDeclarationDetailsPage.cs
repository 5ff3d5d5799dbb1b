/*
 * Shows the member's rebate registration status inside a BaseContentPage and wires the page's main
 * button to whatever action that status allows. BuildRenderTree reads flags from the view model on
 * every render and picks one of three bodies, checked in this order: registered details, a
 * register prompt, or a contact-us prompt. GenerateUpdateFunction and UpdateButtonText test the
 * same flags in the same order, so the button's action and label always match the body shown.
 * GetIconType, GenerateMedicareEditFunction and GenerateIncomeTierEditFunction all depend on
 * CanUpdateRebateDetails, so the two editable rows are either tappable with a chevron or disabled
 * with no handler.
 */
using MobileHealthFund.Web.Components;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    [Route("/rebatedeclaration/details")]
    public class RebateDeclarationDetailsPage : ViewModelComponent<RebateDeclarationDetailsViewModel>
    {
        /// <summary>
        /// Every branch and attribute is re-evaluated from the view model on each render, so a
        /// changed flag swaps the body and the button together on the next render. The integer
        /// arguments are sequence numbers the renderer uses to match output between renders, and
        /// each call site keeps its own fixed number even inside conditional branches.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseContentPage>(0);
            __builder.AddAttribute(1, "ViewModel", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
            // The delegate and the button text below are built once per render. Both are null when
            // the member is already registered or when neither prompt flag is set.
            __builder.AddAttribute(2, "UpdateFunction", (Func<Task>)GenerateUpdateFunction());
            __builder.AddAttribute(3, "NextBtnText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(UpdateButtonText()));
            // Everything inside this fragment is the page body that BaseContentPage places in its
            // content area.
            __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(5, "div");
                __builder2.AddAttribute(6, "class", "review-image-div");
                __builder2.AddAttribute(7, "b-14elfsrq93");
                // The header animation comes before any status check, so it appears for every
                // status, including when no branch below matches.
                __builder2.OpenComponent<Animation>(8);
                __builder2.AddAttribute(9, "Autoplay", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.AddAttribute(10, "Delay", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(200));
                __builder2.AddAttribute(11, "AnimationName", "review");
                __builder2.CloseComponent();
                __builder2.CloseElement();
                // A registered member always gets this branch, even if ShowRegisterForRebate or
                // ShowContactUs is also true; those two flags only matter when IsRebateRegistered
                // is false.
                if (ViewModel.IsRebateRegistered)
                {
                    // The success banner is independent of CanUpdateRebateDetails, so it can
                    // appear above either the editable or the locked rows.
                    if (ViewModel.ShowUpdateSuccessMessage)
                    {
                        __builder2.OpenElement(13, "div");
                        __builder2.AddAttribute(14, "class", "success-message-container");
                        __builder2.AddAttribute(15, "b-14elfsrq93");
                        __builder2.OpenComponent<MarkdownLabel>(16);
                        __builder2.AddAttribute(17, "Markdown", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.UpdatedSuccessText));
                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                    }
                    // When details are locked, this note explains how to get them changed, and the
                    // two rows below get the Disabled icon and no edit handler.
                    if (!ViewModel.CanUpdateRebateDetails)
                    {
                        __builder2.OpenComponent<MarkdownLabel>(18);
                        __builder2.AddAttribute(19, "Markdown", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.IfYouWouldLikeToUpdateRebateDetails));
                        __builder2.CloseComponent();
                    }
                    __builder2.OpenComponent<CustomLabel>(20);
                    __builder2.AddAttribute(21, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.NameOfRegisteredMember));
                    __builder2.AddAttribute(22, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.RebatePerson.FullName));
                    __builder2.CloseComponent();
                    __builder2.OpenComponent<CustomLabel>(23);
                    __builder2.AddAttribute(24, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.MedicareCardDetails));
                    // FormattedWeb is passed with IsHtmlMarkUp set, so CustomLabel is told to
                    // treat the value as markup rather than plain text.
                    __builder2.AddAttribute(25, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.MedicareDetails.FormattedWeb));
                    __builder2.AddAttribute(25, "IsHtmlMarkUp", true);
                    // This icon and the edit handler on the next line come from the same flag.
                    // Example: with CanUpdateRebateDetails true the row gets Chevron plus a
                    // handler that runs UpdateMedicareDetailsCommand; with false it gets Disabled
                    // plus null.
                    __builder2.AddAttribute(26, "EntryIconType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(GetIconType()));
                    __builder2.AddAttribute(27, "Function", GenerateMedicareEditFunction());
                    __builder2.CloseComponent();
                    __builder2.OpenComponent<CustomLabel>(28);
                    __builder2.AddAttribute(29, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.IncomeTier));
                    __builder2.AddAttribute(30, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.CurrentIncomeTier.Formatted));
                    __builder2.AddAttribute(31, "EntryIconType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(GetIconType()));
                    __builder2.AddAttribute(32, "Function", GenerateIncomeTierEditFunction());
                    __builder2.CloseComponent();
                    // The null-conditional check skips the block when the content object itself is
                    // null as well as when its text is blank.
                    if (!string.IsNullOrWhiteSpace(ViewModel.RebateDeclarationIncomeDetailsContent?.Text))
                    {
                        __builder2.OpenElement(33, "div");
                        __builder2.AddAttribute(34, "class", "font-subheadline");
                        __builder2.AddAttribute(35, "b-14elfsrq93");
                        // The cast to MarkupString makes the text render as raw HTML instead of
                        // encoded text.
                        __builder2.AddContent(36, (Microsoft.AspNetCore.Components.MarkupString)ViewModel.RebateDeclarationIncomeDetailsContent.Text);
                        __builder2.CloseElement();
                    }
                }
                else if (ViewModel.ShowRegisterForRebate)
                {
                    // Reached only when not registered and ShowRegisterForRebate is true. The
                    // matching button from GenerateUpdateFunction runs RegisterCommand under the
                    // ApplyNow label.
                    __builder2.OpenElement(37, "p");
                    __builder2.AddAttribute(38, "b-14elfsrq93");
                    __builder2.AddContent(39, Fusion.MobileHealthFund.Core.Resources.YouAreNotCurrentlyRegisteredRebate);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(40, "\r\n            ");
                    __builder2.OpenElement(41, "p");
                    __builder2.AddAttribute(42, "b-14elfsrq93");
                    __builder2.AddContent(43, Fusion.MobileHealthFund.Core.Resources.YouAreNotCurrentlyRegisteredRebateDescription);
                    __builder2.CloseElement();
                }
                else if (ViewModel.ShowContactUs)
                {
                    // Reached only when not registered, not offered registration, and
                    // ShowContactUs is true. It repeats the two register messages with explicit
                    // font classes and adds a note; the button runs ContactCommand under the
                    // ContactUs label.
                    __builder2.OpenElement(44, "p");
                    __builder2.AddAttribute(45, "class", "font-body-semibold");
                    __builder2.AddAttribute(46, "b-14elfsrq93");
                    __builder2.AddContent(47, Fusion.MobileHealthFund.Core.Resources.YouAreNotCurrentlyRegisteredRebate);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(48, "\r\n            ");
                    __builder2.OpenElement(49, "p");
                    __builder2.AddAttribute(50, "class", "font-body");
                    __builder2.AddAttribute(51, "b-14elfsrq93");
                    __builder2.AddContent(52, Fusion.MobileHealthFund.Core.Resources.YouAreNotCurrentlyRegisteredRebateDescription);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(53, "\r\n            ");
                    __builder2.OpenElement(54, "p");
                    __builder2.AddAttribute(55, "class", "font-subheadline");
                    __builder2.AddAttribute(56, "b-14elfsrq93");
                    __builder2.AddContent(57, Fusion.MobileHealthFund.Core.Resources.YouAreNotCurrentlyRegisteredRebateNote);
                    __builder2.CloseElement();
                }
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Shared by both editable rows so their icons always agree: Chevron when details can be
        /// updated, otherwise Disabled.
        /// </summary>
        private EntryIconType GetIconType()
        {
            return ViewModel.CanUpdateRebateDetails ? EntryIconType.Chevron : EntryIconType.Disabled;
        }

        /// <summary>
        /// Returns null rather than a no-op delegate when updates are locked, so the row receives
        /// no handler at all.
        /// </summary>
        public Func<Task> GenerateMedicareEditFunction()
        {
            return ViewModel.CanUpdateRebateDetails ? async () => await ViewModel.UpdateMedicareDetailsCommand.ExecuteAsync() : null;
        }

        /// <summary>
        /// Same pattern as the Medicare row, but runs UpdateIncomeTierCommand.
        /// </summary>
        public Func<Task> GenerateIncomeTierEditFunction()
        {
            return ViewModel.CanUpdateRebateDetails ? async () => await ViewModel.UpdateIncomeTierCommand.ExecuteAsync() : null;            
        }

        /// <summary>
        /// Mirrors the else-if order in BuildRenderTree: registration is preferred over contact
        /// when both flags are set. Example: not registered, ShowRegisterForRebate false and
        /// ShowContactUs true returns the contact delegate. A registered member, or one with
        /// neither flag set, gets null.
        /// </summary>
        public Func<Task> GenerateUpdateFunction()
        {
            if (!ViewModel.IsRebateRegistered)
            {
                if (ViewModel.ShowRegisterForRebate)
                {
                    return async () => await ViewModel.RegisterCommand.ExecuteAsync();
                }

                if (ViewModel.ShowContactUs)
                {
                    return async () => await ViewModel.ContactCommand.ExecuteAsync();
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same checks as GenerateUpdateFunction, so ApplyNow goes with RegisterCommand,
        /// ContactUs goes with ContactCommand, and null text goes with a null function.
        /// </summary>
        public string UpdateButtonText()
        {
            if (!ViewModel.IsRebateRegistered)
            {
                if (ViewModel.ShowRegisterForRebate)
                {
                    return Fusion.MobileHealthFund.Core.Resources.ApplyNow;
                }

                if (ViewModel.ShowContactUs)
                {
                    return Fusion.MobileHealthFund.Core.Resources.ContactUs;
                }
            }

            return null;
        }
        
    }
}
