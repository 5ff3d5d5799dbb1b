/*
 * Lets a user who is registering choose how a one-time code is sent, by email or SMS, and then
 * asks the view model to send it. BuildRenderTree places the page inside BaseFlowPage, with Next
 * as the flow's next action and BuildContent as its body. BuildContent shows a radio choice when
 * more than one communication is enabled, and otherwise a single-method title and icon; a
 * no-access note follows in both cases. Next reads the chosen radio back through JavaScript
 * interop. It then runs RequestCodeCommand with the matching communication, or navigates to the
 * no-communication step.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.SignIn;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace MobileHealthFund.Web.Pages.SignIn
{
    [Layout(typeof(RegisterHeaderLayout))]
    [Route("/signin/registerselectcommunication")]
    public class RegisterSelectCommunicationPage : ViewModelComponent<RegisterSelectCommunicationViewModel>
    {
        /// <summary>
        /// A valueless attribute stamped on every element this class renders itself, so that the
        /// page's scoped stylesheet rules match them; child components such as SvgImage and
        /// SmartLabel are not stamped here.
        /// </summary>
        private const string CssScope = "b-t9d1ckcm8y";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseFlowPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "HiddenStepBar", false);
            builder.AddAttribute(3, "NextCommand", new Func<Task>(Next));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildContent);
            builder.CloseComponent();
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            // Without a view model or a communications list nothing is rendered at all, not even
            // the contact-us note at the end.
            if (ViewModel?.Communications == null)
            {
                return;
            }

            // Deferred query: it is enumerated once by Count and again by the foreach, each time
            // reading the current Enabled flags.
            var enabledCommunications = ViewModel.Communications.Where(c => c.Enabled);

            // More than one enabled method gives a radio choice, exactly one gives a fixed title
            // and icon, and zero renders only the closing note. Next uses the same count to decide
            // whether to read a radio value.
            if (enabledCommunications.Count() > 1)
            {
                builder.OpenElement(5, "fieldset");
                builder.AddAttribute(6, CssScope);

                // With masking on, the heading asks the user to confirm their identity and the
                // view model supplies the sent-code description; otherwise a legend asks how the
                // code should arrive.
                if (ViewModel.ShowMaskCommunications)
                {
                    builder.OpenElement(7, "div");
                    builder.AddAttribute(8, "class", "font-title-3 center enter-one-time-div");
                    builder.AddAttribute(9, CssScope);
                    builder.AddContent(10, Resources.ConfirmYourIdentityViaSecurityCode);
                    builder.CloseElement();

                    builder.OpenElement(11, "div");
                    builder.AddAttribute(12, "class", "font-body center");
                    builder.AddAttribute(13, CssScope);
                    builder.AddContent(14, ViewModel.WeSentYourCodeDescription);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(15, "legend");
                    builder.AddAttribute(16, "class", "font-title-3 center-text");
                    builder.AddAttribute(17, CssScope);
                    builder.AddContent(18, Resources.HowWouldYouLikeToReceiveTheCodeToRegister);
                    builder.CloseElement();
                }

                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", " justify-content-center radio-list-container");
                builder.AddAttribute(21, "id", "communicationContainer");
                builder.AddAttribute(22, CssScope);

                // Each enabled communication becomes a hidden radio input plus a label tied to it
                // by id, and the label holding the icon and text is what the user taps. All inputs
                // share the name radioCommunication, so at most one is checked, and Next reads
                // them back by that name.
                foreach (var communication in enabledCommunications)
                {
                    // Only Email gets the email option; every other method falls to the else
                    // branch and is drawn as the phone option with the value Sms.
                    if (communication.Method == CommunicationMethod.Email)
                    {
                        builder.OpenElement(23, "input");
                        builder.AddAttribute(24, "type", "radio");
                        builder.AddAttribute(25, "name", "radioCommunication");
                        builder.AddAttribute(26, "class", "form-check-input visuallyhidden");
                        builder.AddAttribute(27, "id", "emailRadio");
                        builder.AddAttribute(28, "Value", CommunicationMethod.Email);
                        builder.AddAttribute(29, CssScope);
                        builder.CloseElement();
                        builder.AddMarkupContent(30, "\n                            ");

                        builder.OpenElement(31, "label");
                        builder.AddAttribute(32, "class", "font-subheadline");
                        builder.AddAttribute(33, "for", "emailRadio");
                        builder.AddAttribute(34, CssScope);
                        builder.OpenComponent<SvgImage>(35);
                        builder.AddAttribute(36, "Id", "button_icon_email");
                        builder.AddAttribute(37, "Width", (int?)40);
                        builder.AddAttribute(38, "Height", (int?)40);
                        builder.AddAttribute(39, "ClassName", "horizontal-center");
                        builder.CloseComponent();
                        builder.AddMarkupContent(40, "\n                                ");
                        builder.OpenElement(41, "span");
                        builder.AddAttribute(42, "class", "button-text");
                        builder.AddAttribute(43, CssScope);
                        builder.AddContent(44, Resources.Email);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else
                    {
                        // The two branches use separate sequence numbers, 23–44 and 45–66, so the
                        // renderer's diff treats an email frame and an SMS frame as different
                        // content.
                        builder.OpenElement(45, "input");
                        builder.AddAttribute(46, "type", "radio");
                        builder.AddAttribute(47, "name", "radioCommunication");
                        builder.AddAttribute(48, "class", "form-check-input visuallyhidden");
                        builder.AddAttribute(49, "id", "smsRadio");
                        builder.AddAttribute(50, "Value", CommunicationMethod.Sms);
                        builder.AddAttribute(51, CssScope);
                        builder.CloseElement();
                        builder.AddMarkupContent(52, "\n                            ");

                        builder.OpenElement(53, "label");
                        builder.AddAttribute(54, "class", "font-subheadline");
                        builder.AddAttribute(55, "for", "smsRadio");
                        builder.AddAttribute(56, CssScope);
                        builder.OpenComponent<SvgImage>(57);
                        builder.AddAttribute(58, "Id", "button_icon_mobile");
                        builder.AddAttribute(59, "Width", (int?)40);
                        builder.AddAttribute(60, "Height", (int?)40);
                        builder.AddAttribute(61, "ClassName", "horizontal-center");
                        builder.CloseComponent();
                        builder.AddMarkupContent(62, "\n                                ");
                        builder.OpenElement(63, "span");
                        builder.AddAttribute(64, "class", "button-text");
                        builder.AddAttribute(65, CssScope);
                        builder.AddContent(66, Resources.Phone);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }

                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // Reached with one or zero enabled communications; with zero, FirstOrDefault
                // yields null and both the title and the icon are skipped.
                var communication = ViewModel.Communications.FirstOrDefault(x => x.Enabled);

                if (communication != null)
                {
                    var isEmail = communication.Method == CommunicationMethod.Email;

                    builder.OpenElement(67, "div");
                    builder.AddAttribute(68, "id", "title");
                    builder.AddAttribute(69, "class", "font-title-3 center-text content-card__content-container-margin-top");
                    builder.AddAttribute(70, CssScope);

                    // The masked contact is used only when masking is on and the mask is not
                    // blank, and it is passed as the single format argument. With masking on but a
                    // blank mask, the plain email or SMS wording is shown.
                    if (ViewModel.ShowMaskCommunications && !string.IsNullOrWhiteSpace(communication.MaskContact))
                    {
                        builder.AddContent(71, string.Format(
                            isEmail ? Resources.RegistrationCodeViaEmailWithMask : Resources.RegistrationCodeViaSmsWithMask,
                            communication.MaskContact));
                    }
                    else
                    {
                        builder.AddContent(72, isEmail ? Resources.RegistrationCodeViaEmail : Resources.RegistrationCodeViaSms);
                    }

                    builder.CloseElement();
                    builder.AddMarkupContent(73, "\n                ");

                    builder.OpenElement(74, "div");
                    builder.AddAttribute(75, "class", "center-text feature-content-icon");
                    builder.AddAttribute(76, CssScope);
                    builder.OpenComponent<SvgImage>(77);
                    builder.AddAttribute(78, "Id", isEmail ? "content_email" : "content_sms");
                    builder.AddAttribute(79, "Width", (int?)75);
                    builder.AddAttribute(80, "Height", (int?)75);
                    builder.AddAttribute(81, "ClassName", "horizontal-center");
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }

            // Closing note, rendered whenever the view model and its list exist, however many
            // methods are enabled.
            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", "center-text register-communication-contactus-description font-subheadline-muted");
            builder.AddAttribute(90, CssScope);
            builder.OpenElement(91, "p");
            builder.AddAttribute(92, CssScope);
            builder.OpenComponent<SmartLabel>(93);
            builder.AddAttribute(94, "Text", Resources.NoAccessToContactDetails);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Follows BuildContent's split: with more than one enabled communication a radio was shown
        /// and its choice must be read; otherwise the single enabled one, if any, is used directly.
        /// </summary>
        private async Task Next()
        {
            if (ViewModel.Communications.Count(x => x.Enabled) > 1)
            {
                // Reads the checked value of the radioCommunication group through the JavaScript
                // function getRadioValue; a null result is treated as nothing selected.
                var selectedCommunicationMethodString = await JS.InvokeAsync<string>("getRadioValue", "radioCommunication");

                if (selectedCommunicationMethodString != null)
                {
                    // Matches by the enum name and also requires Enabled, so a value naming a
                    // disabled or unknown method finds nothing. For example, reading "Sms" while
                    // an Sms entry is enabled passes that entry to RequestCodeCommand.
                    var selectedCommunication = ViewModel.Communications.FirstOrDefault(x =>
                        x.Method.ToString() == selectedCommunicationMethodString && x.Enabled);

                    if (selectedCommunication != null)
                    {
                        await ViewModel.RequestCodeCommand.ExecuteAsync(selectedCommunication);
                    }
                    else
                    {
                        // A value that maps to no enabled communication sends the user to the
                        // no-communication step instead of setting an error.
                        await NavigationService.Navigate<RegisterNoCommunicationViewModel>();
                    }
                }
                else
                {
                    // Nothing is checked, so no code is requested and ErrorText is set to the
                    // please-select message.
                    ViewModel.ErrorText = Resources.PleaseSelectAnOption;
                }
            }
            else
            {
                var soloAvailableCommunicationMethod =
                    ViewModel.Communications.FirstOrDefault(x => x.Enabled)?.Method;

                if (soloAvailableCommunicationMethod != null)
                {
                    // Picks the first enabled communication with the method found above, which is
                    // the same entry FirstOrDefault returned, so First always finds a match here.
                    await ViewModel.RequestCodeCommand.ExecuteAsync(
                        ViewModel.Communications.Where(x => x.Enabled)
                            .First(x => x.Method == soloAvailableCommunicationMethod));
                }
                else
                {
                    // No communication is enabled, so no code can be sent and the flow moves to
                    // the no-communication step.
                    await NavigationService.Navigate<RegisterNoCommunicationViewModel>();
                }
            }
        }
    }
}
