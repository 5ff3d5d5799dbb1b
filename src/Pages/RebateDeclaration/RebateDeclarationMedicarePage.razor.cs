/*
 * Renders the Medicare step of the rebate declaration flow at /rebatedeclaration/medicare and
 * places its fields inside the shared BaseFlowPage. BaseFlowPage receives the view model and a
 * delegate that runs the view model's NextCommand. Each field reads its value and error message
 * from RebateDeclarationMedicareViewModel and writes every edit straight back to it through a
 * change callback, so the view model holds all entered data. Unless PrefillMemberData is set, each
 * text field is offered the stored Medicare detail as a single suggestion. The card colour
 * dropdown and the coverage acknowledgement checkbox appear only when the view model's matching
 * Show flags are true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    [Route("/rebatedeclaration/medicare")]
    public class RebateDeclarationMedicarePage : ViewModelComponent<RebateDeclarationMedicareViewModel>
    {
        /// <summary>
        /// Builds only the outer shell. The field markup is handed over as the ChildContent
        /// fragment, so BuildMedicareFields runs when BaseFlowPage renders its child content, not
        /// here.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseFlowPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            // Wraps the command in a Func<Task> so BaseFlowPage can await it; null is passed as
            // the command parameter.
            builder.AddAttribute(2, "NextCommand", new Func<Task>(async () => await ViewModel.NextCommand.ExecuteAsync(null)));
            builder.AddAttribute(3, "ShowSignInHelpMessage", false);
            builder.AddAttribute(4, "ChildContent", new RenderFragment(BuildMedicareFields));
            builder.CloseComponent();
        }

        /// <summary>
        /// Target of the acceptance checkbox's IsCheckedChanged callback; it copies the new checked
        /// state into HasAccepted.
        /// </summary>
        void HasAcceptedChangedHandler(bool e)
        {
            ViewModel.HasAccepted = e;
        }

        /// <summary>
        /// Projects each colour string into a SelectableItem whose Name is that string, so three
        /// colours give a three-item list in the same order. Yields null when ViewModel or
        /// MedicareCardColours is null, and builds a fresh list on every read.
        /// </summary>
        List<Fusion.MobileHealthFund.Core.Models.ISelectableItem> SelectableCardColourItems => ViewModel?.MedicareCardColours?.Select<string, Fusion.MobileHealthFund.Core.Models.ISelectableItem>(i => new SelectableItem { Name = i })?.ToList();

        /// <summary>
        /// Sequence numbers are fixed literals, one per source position. The renderer's diff relies
        /// on them staying the same between renders, including those inside the conditional blocks
        /// below.
        /// </summary>
        private void BuildMedicareFields(RenderTreeBuilder builder)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "field-collapse-container");
            builder.AddAttribute(7, "b-elwi1orzo2");

            builder.OpenComponent<TextField>(8);
            builder.AddAttribute(9, "Label", "Medicare card number");
            builder.AddAttribute(10, "InfoText", Resources.MedicareNumberExample);
            builder.AddAttribute(11, "ErrorText", ViewModel.CardNumberErrorMessage);
            // When PrefillMemberData is false the field gets a one-entry suggestion list holding
            // the stored card number, and that entry is null if MedicareDetails is null. When it
            // is true, no suggestions are passed.
            builder.AddAttribute(12, "DataList", ViewModel.PrefillMemberData ? null : new List<string> { ViewModel.MedicareDetails?.CardNumber });
            builder.AddAttribute(13, "Value", ViewModel.CardNumber);
            // Two-way binding: the callback writes the typed text into the view model, and the
            // next render reads it back through Value.
            builder.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.CardNumber = value));
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\n        ");

            builder.OpenComponent<TextField>(16);
            builder.AddAttribute(17, "Label", "Reference number");
            builder.AddAttribute(18, "ErrorText", ViewModel.ReferenceNumberErrorMessage);
            // ReferenceNumber is turned into text with ToString so it fits the string suggestion
            // list; a null ReferenceNumber leaves a null entry.
            builder.AddAttribute(19, "DataList", ViewModel.PrefillMemberData ? null : new List<string> { ViewModel.MedicareDetails?.ReferenceNumber?.ToString() });
            builder.AddAttribute(20, "Value", ViewModel.ReferenceNumber);
            builder.AddAttribute(21, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.ReferenceNumber = value));
            builder.CloseComponent();

            builder.CloseElement();
            builder.AddMarkupContent(22, "\n\n    ");

            builder.OpenComponent<TextField>(23);
            builder.AddAttribute(24, "Label", "Name on Medicare card");
            builder.AddAttribute(25, "ErrorText", ViewModel.NameErrorMessage);
            builder.AddAttribute(26, "InfoText", Resources.MustBeNameOfPersonPaying);
            builder.AddAttribute(27, "DataList", ViewModel.PrefillMemberData ? null : new List<string> { ViewModel.MedicareDetails?.Name });
            builder.AddAttribute(28, "Value", ViewModel.Name);
            builder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Name = value));
            builder.CloseComponent();
            builder.AddMarkupContent(30, "\n\n    ");

            builder.OpenComponent<TextField>(31);
            builder.AddAttribute(32, "Label", "Expiry date");
            builder.AddAttribute(33, "ErrorText", ViewModel.ExpiryDateErrorMessage);
            builder.AddAttribute(34, "InfoText", "MM/YYYY");
            // The mask has the same shape as the MM/YYYY hint shown with the field.
            builder.AddAttribute(35, "Mask", "##/####");
            builder.AddAttribute(36, "DataList", ViewModel.PrefillMemberData ? null : new List<string> { ViewModel.MedicareDetails?.ExpiryDate });
            builder.AddAttribute(37, "Value", ViewModel.ExpiryDate);
            builder.AddAttribute(38, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.ExpiryDate = value));
            builder.CloseComponent();

            // The card colour dropdown takes its options from SelectableCardColourItems, which is
            // null if no colour list is loaded.
            if (ViewModel.ShowMedicareCardColour)
            {
                builder.OpenComponent<TextField>(39);
                builder.AddAttribute(40, "Label", Resources.CardColour);
                builder.AddAttribute(41, "SelectableItems", SelectableCardColourItems);
                builder.AddAttribute(42, "EntryIconType", EntryIconType.Dropdown);
                builder.AddAttribute(43, "ErrorText", ViewModel.CardColourErrorMessage);
                builder.AddAttribute(44, "Value", ViewModel.CardColour);
                builder.AddAttribute(45, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.CardColour = value));
                builder.CloseComponent();
            }

            // The acknowledgement checkbox sends its state through HasAcceptedChangedHandler into
            // HasAccepted and reads it back through IsChecked.
            if (ViewModel.ShowMedicareCoveredAcceptance)
            {
                builder.OpenElement(46, "span");
                builder.AddAttribute(47, "class", "checkbox-container");
                builder.AddAttribute(48, "b-elwi1orzo2");

                builder.OpenComponent<CheckBoxItem>(49);
                builder.AddAttribute(50, "IsChecked", ViewModel.HasAccepted);
                builder.AddAttribute(51, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, HasAcceptedChangedHandler));
                builder.AddAttribute(52, "ChildContent", new RenderFragment(content =>
                {
                    content.OpenElement(53, "span");
                    content.AddAttribute(54, "class", "font-subheadline");
                    content.AddAttribute(55, "b-elwi1orzo2");
                    content.AddContent(56, Resources.AllPeopleCoveredUnderThisPolicyAreEligibleForMedicare);
                    content.CloseElement();
                }));
                builder.CloseComponent();

                // The error line is added only when HasAcceptedErrorMessage is non-empty; null or
                // empty shows nothing.
                if (!string.IsNullOrEmpty(ViewModel.HasAcceptedErrorMessage))
                {
                    builder.OpenElement(57, "span");
                    builder.AddAttribute(58, "class", "font-subheadline error");
                    builder.AddAttribute(59, "b-elwi1orzo2");
                    builder.AddContent(60, ViewModel.HasAcceptedErrorMessage);
                    builder.CloseElement();
                }

                // Closes the checkbox-container span, which keeps any error text inside the same
                // container as the checkbox.
                builder.CloseElement();
            }
        }
    }
}
