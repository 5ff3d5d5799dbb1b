/*
 * Renders the appointment-booking choice screen. Inside a BaseFlowPage bound to the page's view
 * model, it shows a title and a description, then two visually hidden radio inputs, each paired
 * with a label that holds an icon and text. Clicking the dental or optical input runs the matching
 * command on the view model. The page keeps no state of its own, and what happens after a choice
 * is left to those commands.
 */
using Fusion.MobileHealthFund.Core.ViewModels.Appointments;
using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;
using System;
using System.Net.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MvvmCross;
using Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.Appointments
{
    /// <summary>
    /// The page is served at this route inside MenuLayout, and ViewModel is inherited from the
    /// ViewModelComponent base.
    /// </summary>
    [Route("/appointments/bookanappointment")]
    [Layout(typeof(MenuLayout))]
    public class BookAnAppointment : ViewModelComponent<BookAnAppointmentViewModel>
    {
        /// <summary>
        /// The tree is built by hand. The integers are Blazor sequence numbers that match nodes
        /// between renders, so they must stay fixed per line and rise through the method; an added
        /// element needs a new number, not a renumbering of the others.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseFlowPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "ShowSignInHelpMessage", false);
            // BaseFlowPage renders this fragment as its body. The fragment writes to its own
            // builder but continues the outer sequence numbering.
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(4, "div");
                content.AddAttribute(5, "class", "claim-type-container");

                content.OpenElement(6, "div");
                content.AddAttribute(7, "class", "claim-type-label");
                content.OpenComponent<SmartLabel>(8);
                content.AddAttribute(9, "Text", Resources.BookAnAppointmentTitle);
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(10, "div");
                content.AddAttribute(11, "class", "claim-type-label");
                content.OpenComponent<SmartLabel>(12);
                content.AddAttribute(13, "Text", Resources.BookAnAppointmentDescription);
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(14, "div");
                content.AddAttribute(15, "class", "claim-type-radio-container");

                // Both inputs share the name radioTypeOfClaim, so the browser allows at most one
                // of them to be selected. The input is hidden by its class and is clicked through
                // the label below, whose for attribute matches this id, so the two values must
                // change together.
                content.OpenElement(16, "input");
                content.AddAttribute(17, "type", "radio");
                content.AddAttribute(18, "name", "radioTypeOfClaim");
                content.AddAttribute(19, "class", "form-check-input visuallyhidden");
                content.AddAttribute(20, "id", "third-party-claim_yes");
                content.AddAttribute(21, "Value", "true");
                // The plain Action only forwards to the view model command and ignores any result.
                content.AddAttribute(22, "onclick", new Action(dentalAppointment));
                content.CloseElement();

                content.OpenElement(23, "label");
                content.AddAttribute(24, "class", "font-subheadline");
                content.AddAttribute(25, "for", "third-party-claim_yes");
                content.OpenComponent<SvgImage>(26);
                content.AddAttribute(27, "Id", "button_icon_dental");
                content.AddAttribute(28, "Width", (int?)40);
                content.AddAttribute(29, "Height", (int?)40);
                content.AddAttribute(30, "ClassName", "horizontal-center");
                content.CloseComponent();
                content.OpenElement(31, "span");
                content.AddAttribute(32, "class", "button-text");
                content.AddContent(33, Resources.Dental);
                content.CloseElement();
                content.CloseElement();

                // Mirrors the dental input, with its own id and the optical command.
                content.OpenElement(34, "input");
                content.AddAttribute(35, "type", "radio");
                content.AddAttribute(36, "name", "radioTypeOfClaim");
                content.AddAttribute(37, "class", "form-check-input visuallyhidden");
                content.AddAttribute(38, "id", "third-party-claim_no");
                content.AddAttribute(39, "Value", "false");
                content.AddAttribute(40, "onclick", new Action(opticalAppointment));
                content.CloseElement();

                content.OpenElement(41, "label");
                content.AddAttribute(42, "class", "font-subheadline");
                content.AddAttribute(43, "for", "third-party-claim_no");
                content.OpenComponent<SvgImage>(44);
                content.AddAttribute(45, "Id", "button_icon_optical");
                content.AddAttribute(46, "Width", (int?)40);
                content.AddAttribute(47, "Height", (int?)40);
                content.AddAttribute(48, "ClassName", "horizontal-center");
                content.CloseComponent();
                content.OpenElement(49, "span");
                content.AddAttribute(50, "class", "button-text");
                content.AddContent(51, Resources.Optical);
                content.CloseElement();
                content.CloseElement();

                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// ViewModel! relies on the base having set the view model before any click arrives; if it
        /// is null, looking up the command throws.
        /// </summary>
        void dentalAppointment()
        {
            ViewModel!.DentalAppointmentCommand.Execute();
        }

        void opticalAppointment()
        {
            ViewModel!.OpticalAppointmentCommand.Execute();
        }
    }
}
