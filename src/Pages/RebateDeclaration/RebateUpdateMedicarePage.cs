/*
 * Edits the member's Medicare card details and a declaration checkbox, then hands the update to
 * the view model. Each text field is two-way bound: its value comes from a view model property,
 * every change is written straight back, and its error text is read from a matching error property
 * on each render. AllowUpdatingMedicareName controls whether the name field can be edited, and
 * ShowMedicareCardColour controls whether the colour picker appears. The Update button calls
 * UpdateCommand, and the declaration checkbox writes HasAccepted through
 * HasAcceptedChangedHandler.
 */
using MobileHealthFund.Web.Components;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    [Route("/rebatedeclaration/RebateUpdateMedicare")]
    public class RebateUpdateMedicarePage : ViewModelComponent<RebateUpdateMedicareViewModel>
    {
        /// <summary>
        /// Rebuilt on every access, so each render gets a fresh list wrapping each colour string as
        /// a SelectableItem Name. It is null when either ViewModel or MedicareCardColours is null,
        /// because the null-conditional stops before Select runs.
        /// </summary>
        private List<ISelectableItem> CardColourItems => ViewModel?.MedicareCardColours?.Select(i =>
            new SelectableItem
            {
                Name = i,
            })
            .ToList<ISelectableItem>();

        /// <summary>
        /// Builds the layout: a content container holding card number and reference together, then
        /// the name field, then expiry and optional colour together, followed by a footer with the
        /// declaration checkbox. Sequence numbers are fixed per call site so the renderer can match
        /// elements between renders.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseContentPage>(0);
            __builder.AddAttribute(1, "ViewModel", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
            __builder.AddAttribute(2, "NextBtnText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.Update));
            // The page button always reads Update and always runs this page's Update method,
            // whatever the field state.
            __builder.AddAttribute(3, "UpdateFunction", (System.Func<System.Threading.Tasks.Task>)(() => Update()));
            // Padding is turned off because the page supplies its own content and footer
            // containers.
            __builder.AddAttribute(4, "ContentPaddingDisabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(6, "div");
                __builder2.AddAttribute(7, "class", "content-card__content-container");
                // Card number and reference number share a collapse container, as expiry date and
                // card colour do further down.
                __builder2.OpenElement(8, "div");
                __builder2.AddAttribute(9, "class", "field-collapse-container");
                __builder2.OpenComponent<TextField>(10);
                __builder2.AddAttribute(11, "Label", "Medicare card number");
                __builder2.AddAttribute(12, "InfoText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.MedicareNumberExample));
                __builder2.AddAttribute(13, "ErrorText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.CardNumberErrorMessage));
                __builder2.AddAttribute(14, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.CardNumber));
                // The callback writes each new value straight into CardNumber. Because it is
                // created with this component as receiver, the component re-renders afterwards,
                // and error text that the view model changes appears on that pass. The trailing
                // current-value argument only fixes the callback's type.
                __builder2.AddAttribute(15, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.CardNumber = __value, ViewModel.CardNumber))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(16, "\r\n\r\n            ");
                __builder2.OpenComponent<TextField>(17);
                __builder2.AddAttribute(18, "Label", "Reference number");
                __builder2.AddAttribute(19, "ErrorText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.ReferenceNumberErrorMessage));
                __builder2.AddAttribute(20, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.ReferenceNumber));
                __builder2.AddAttribute(21, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.ReferenceNumber = __value, ViewModel.ReferenceNumber))));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(22, "\r\n\r\n        ");
                __builder2.OpenComponent<TextField>(23);
                __builder2.AddAttribute(24, "Label", "Name on Medicare card");
                __builder2.AddAttribute(25, "ErrorText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.NameErrorMessage));
                // When the name cannot be updated, the field is read-only and its info text
                // switches to the contact-us message. When it can be updated, the info text says
                // it must be the paying person's name.
                __builder2.AddAttribute(26, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!ViewModel.AllowUpdatingMedicareName));
                __builder2.AddAttribute(27, "InfoText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.AllowUpdatingMedicareName ? Fusion.MobileHealthFund.Core.Resources.MustBeNameOfPersonPaying : Fusion.MobileHealthFund.Core.Resources.ToUpdateYourRebateNamePleaseContactUs));
                __builder2.AddAttribute(28, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.Name));
                __builder2.AddAttribute(29, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.Name = __value, ViewModel.Name))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(30, "\r\n\r\n        ");
                __builder2.OpenElement(31, "div");
                __builder2.AddAttribute(32, "class", "field-collapse-container");
                __builder2.OpenComponent<TextField>(33);
                __builder2.AddAttribute(34, "Label", "Expiry date");
                __builder2.AddAttribute(35, "ErrorText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.ExpiryDateErrorMessage));
                __builder2.AddAttribute(36, "InfoText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.MedicareExpiryDateFormat));
                // The mask pattern is passed to TextField, while the expected format is described
                // to the member through the info text.
                __builder2.AddAttribute(37, "Mask", "##/####");
                __builder2.AddAttribute(38, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.ExpiryDate));
                __builder2.AddAttribute(39, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.ExpiryDate = __value, ViewModel.ExpiryDate))));
                __builder2.CloseComponent();
                // The colour picker shares the expiry date's container and appears only when the
                // view model asks for it. When it is hidden, CardColour keeps whatever value it
                // already had.
                if (ViewModel.ShowMedicareCardColour)
                {
                    __builder2.OpenComponent<TextField>(40);
                    __builder2.AddAttribute(41, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.CardColour));
                    // CardColourItems is evaluated here once per render and may be null if the
                    // view model has no colour list.
                    __builder2.AddAttribute(42, "SelectableItems", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<Fusion.MobileHealthFund.Core.Models.ISelectableItem>>(CardColourItems));
                    __builder2.AddAttribute(43, "EntryIconType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(EntryIconType.Picker));
                    __builder2.AddAttribute(44, "ErrorText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.CardColourErrorMessage));
                    // These two flags ask TextField to add a blank entry to the picker and to mark
                    // that blank entry as disabled.
                    __builder2.AddAttribute(45, "IncludeBlankSelectableItem", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder2.AddAttribute(46, "DisableBlankSelectableItem", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder2.AddAttribute(47, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.CardColour));
                    __builder2.AddAttribute(48, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.CardColour = __value, ViewModel.CardColour))));
                    __builder2.CloseComponent();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(49, "\r\n\r\n    ");
                __builder2.OpenElement(50, "div");
                __builder2.AddAttribute(51, "class", "content-card__footer-container");
                __builder2.OpenElement(52, "div");
                __builder2.AddAttribute(53, "class", "checkbox-container");
                // IsChecked reflects HasAccepted on each render, and changes come back through the
                // explicit handler on the next attribute.
                __builder2.OpenComponent<CheckBoxItem>(54);
                __builder2.AddAttribute(55, "IsChecked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ViewModel.HasAccepted));
                // The callback is bound to this component, so setting HasAccepted through the
                // handler is followed by a re-render of the page.
                __builder2.AddAttribute(56, "IsCheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, HasAcceptedChangedHandler)));
                __builder2.AddAttribute(57, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(58, "span");
                    __builder3.AddAttribute(59, "class", "font-subheadline");
                    __builder3.AddContent(60, Fusion.MobileHealthFund.Core.Resources.IDeclareInformationCompleteAndCorrect);
                    __builder3.CloseElement();
                }));
                __builder2.CloseComponent();
                // The error line renders whenever the message is non-empty, so even
                // whitespace-only text produces an empty-looking error span.
                if (!string.IsNullOrEmpty(ViewModel.HasAcceptedErrorMessage))
                {
                    __builder2.OpenElement(61, "span");
                    __builder2.AddAttribute(62, "class", "font-subheadline error-text");
                    __builder2.AddContent(63, ViewModel.HasAcceptedErrorMessage);
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Only runs the view model's update command; any validation and the resulting error
        /// messages are read back from the view model on the next render.
        /// </summary>
        private async Task Update()
        {
            await ViewModel.UpdateCommand.ExecuteAsync();
        }

        /// <summary>
        /// Stores the checkbox state on the view model, which is the only place HasAccepted is
        /// kept.
        /// </summary>
        private void HasAcceptedChangedHandler(bool e)
        {
            ViewModel.HasAccepted = e;
        }
    }
}
