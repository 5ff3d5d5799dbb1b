/*
 * Renders the policy-details step of a rebate declaration flow inside a BaseFlowPage, handing it
 * the view model and a NextCommand that runs the view model's own NextCommand. The body shows the
 * fund name and membership ID as read-only fields. A covered-by-policy field follows: either a
 * Yes/No dropdown bound to AreYouCoveredText or a fixed read-only "Yes", chosen by
 * AllowCoveredByPolicySelection. Last comes a date picker bound two-way to
 * DatePremiumReductionToCommence, with its error text. Every value is read from the view model on
 * each render, and user edits flow back only through the two change callbacks.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    /// <summary>
    /// The page is reached at this fixed path and takes no route parameters, so all its data comes
    /// from the view model.
    /// </summary>
    [Route("/rebatedeclaration/policydetails")]
    public class RebateDeclarationPolicyDetailsPage : ViewModelComponent<RebateDeclarationPolicyDetailsViewModel>
    {
        /// <summary>
        /// The integer passed to each Open, Add or Close call is a fixed sequence number that the
        /// renderer uses to match elements between renders. The two branches below use separate
        /// numbers, 14 to 20 and 21 to 24, so the renderer treats them as different fields. Any
        /// edit must keep each number unique and constant at its call site.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MobileHealthFund.Web.Components.BaseFlowPage>(0);
            // The view model is passed as BaseViewModel, the type the flow page's ViewModel
            // parameter is checked against.
            __builder.AddAttribute(1, "ViewModel", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>((Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel)(ViewModel)));
            // The command is executed with a null parameter and awaited, so whatever calls
            // NextCommand on the flow page can await the step's completion.
            __builder.AddAttribute(2, "NextCommand", (object)new System.Func<System.Threading.Tasks.Task>(async () =>
            {
                await ViewModel.NextCommand.ExecuteAsync(null);
            }
            ));
            __builder.AddAttribute(3, "ShowSignInHelpMessage", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            // Everything inside this fragment is rendered as the flow page's child content, in the
            // order the calls are made.
            __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<MobileHealthFund.Web.Components.TextField>(5);
                __builder2.AddAttribute(6, "Label", (object)"Health fund");
                // RebateDeclarationDetails is dereferenced on every render, so a null details
                // object throws NullReferenceException here.
                __builder2.AddAttribute(7, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.RebateDeclarationDetails.FundName));
                __builder2.AddAttribute(8, "ReadOnly", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(9, "\n\n    ");
                __builder2.OpenComponent<MobileHealthFund.Web.Components.TextField>(10);
                __builder2.AddAttribute(11, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.MembershipId));
                __builder2.AddAttribute(12, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.MembershipId));
                __builder2.AddAttribute(13, "ReadOnly", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.CloseComponent();

                // Re-evaluated on each render, so changing AllowCoveredByPolicySelection swaps
                // between the editable dropdown and the fixed read-only value.
                if (ViewModel.AllowCoveredByPolicySelection)
                {
                    __builder2.OpenComponent<MobileHealthFund.Web.Components.TextField>(14);
                    __builder2.AddAttribute(15, "Label", (object)"Are you covered by this policy?");
                    // CoveredSelectItems builds a new two-item list on every read, so each render
                    // passes a fresh list.
                    __builder2.AddAttribute(16, "SelectableItems", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<Fusion.MobileHealthFund.Core.Models.ISelectableItem>>(CoveredSelectItems));
                    __builder2.AddAttribute(17, "EntryIconType", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(Fusion.MobileHealthFund.Core.Models.EntryIconType.Dropdown));
                    // The dropdown also offers a blank entry alongside Yes and No.
                    __builder2.AddAttribute(18, "IncludeBlankSelectableItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder2.AddAttribute(19, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.AreYouCoveredText));
                    // The chosen text is written straight into AreYouCoveredText. Because the
                    // callback is created with this component as receiver, the page re-renders
                    // after the assignment.
                    __builder2.AddAttribute(20, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(((object)(this)), Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => ViewModel.AreYouCoveredText = __value, ViewModel.AreYouCoveredText))));
                    __builder2.CloseComponent();
                }
                else
                {
                    __builder2.OpenComponent<MobileHealthFund.Web.Components.TextField>(21);
                    __builder2.AddAttribute(22, "Label", (object)"Are you covered by this policy?");
                    // This value is display-only and is never written to the view model, so
                    // AreYouCoveredText keeps whatever it already held.
                    __builder2.AddAttribute(23, "Value", (object)"Yes");
                    __builder2.AddAttribute(24, "ReadOnly", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder2.CloseComponent();
                }

                __builder2.OpenComponent<MobileHealthFund.Web.Components.TextField>(25);
                __builder2.AddAttribute(26, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.DatePremiumReductionToCommence));
                // The error text shown under the date comes from the view model and is read again
                // on each render.
                __builder2.AddAttribute(27, "ErrorText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.DatePremiumReductionToCommenceErrorText));
                __builder2.AddAttribute(28, "EntryIconType", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(Fusion.MobileHealthFund.Core.Models.EntryIconType.DatePicker));
                __builder2.AddAttribute(29, "DateValue", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.DateTime>>(ViewModel.DatePremiumReductionToCommence));
                // The picker's value is a nullable DateTime, so clearing it assigns null to
                // DatePremiumReductionToCommence.
                __builder2.AddAttribute(30, "DateValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.DateTime>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.DateTime>>(((object)(this)), Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Nullable<System.DateTime>>(this, __value => ViewModel.DatePremiumReductionToCommence = __value, ViewModel.DatePremiumReductionToCommence))));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }

        /// <summary>
        /// The option names are the same strings as the fixed "Yes" shown when selection is not
        /// allowed.
        /// </summary>
        private System.Collections.Generic.List<ISelectableItem> CoveredSelectItems
        {
            get
            {
                return new System.Collections.Generic.List<ISelectableItem>()
                {
                    new SelectableItem { Name = "Yes" },
                    new SelectableItem { Name = "No" }
                };
            }
        }
    }
}
