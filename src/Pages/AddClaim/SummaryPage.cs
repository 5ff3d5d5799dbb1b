/*
 * Renders the add-claim summary and, once the view model holds a photo response, a submission
 * confirmation. While ClaimAddPhotoResponse is null, the page wraps the summary in BaseFlowPage,
 * whose NextCommand calls Next and so the view model's SubmitCommand. The checkboxes and the email
 * field write their values straight back into the view model through callbacks bound to this page.
 * When the response is non-null, the same route shows a BaseDialog whose button runs
 * AnotherClaimCommand. The view model is the only state shared across these steps.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core.ViewModels.AddClaim;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.AddClaim
{
    [Layout(typeof(MenuLayout))]
    [Route("/addclaim/summary")]
    public class SummaryPage : ViewModelComponent<SummaryViewModel>
    {
        private bool IsChecked { get; set; }
        
        /// <summary>
        /// Each sequence number is a fixed constant tied to its position in this method, so the
        /// renderer can match frames between renders. The optional claim-type block keeps numbers
        /// 27 to 30 whether or not it is emitted.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // A null response selects the editable summary. Any non-null response switches the
            // whole page to the confirmation dialog, so only one of the two branches is ever built
            // in a render.
            if(ViewModel.ClaimAddPhotoResponse == null)
            {
                __builder.OpenComponent<BaseFlowPage>(0);
                __builder.AddAttribute(1, "ViewModel", (Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel)ViewModel);
                // Wraps Next as a Func<Task> so the flow page can await the submit instead of
                // firing and forgetting it.
                __builder.AddAttribute(2, "NextCommand", (Func<System.Threading.Tasks.Task>)(() => Next()));
                __builder.AddAttribute(3, "DisablePadding", true);
                __builder.AddAttribute(4, "ShowSignInHelpMessage", false);
                __builder.AddAttribute(5, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenElement(6, "div");
                __builder2.AddAttribute(7, "class", "content-card__content-container top-container");
                __builder2.AddAttribute(8, "b-v6yulab31k");
                __builder2.OpenElement(9, "div");
                __builder2.AddAttribute(10, "class", "lottie-animation__container");
                __builder2.AddAttribute(11, "b-v6yulab31k");
                __builder2.OpenComponent<Animation>(12);
                __builder2.AddAttribute(13, "Autoplay", true);
                __builder2.AddAttribute(14, "Delay", 200);
                __builder2.AddAttribute(15, "AnimationName", "review");
                __builder2.CloseComponent();
                __builder2.CloseElement();

                __builder2.AddMarkupContent(17, "\n\n            ");
                __builder2.OpenComponent<LabelAndValue>(18);
                __builder2.AddAttribute(19, "Label", Fusion.MobileHealthFund.Core.Resources.MembershipId);
                __builder2.AddAttribute(20, "Value", ViewModel.Model.MembershipIdString);
                __builder2.AddAttribute(21, "BorderTop", false);
                __builder2.CloseComponent();

                __builder2.AddMarkupContent(22, "\n\n            ");
                __builder2.OpenComponent<LabelAndValue>(23);
                __builder2.AddAttribute(24, "Label", Fusion.MobileHealthFund.Core.Resources.Reference);
                // Blank input counts as missing. A Reference of null, "" or "   " shows
                // EmptyIndicator, while "ABC" is shown as it is.
                __builder2.AddAttribute(25, "Value", string.IsNullOrWhiteSpace(ViewModel.Model.Reference) ? Fusion.MobileHealthFund.Core.Resources.EmptyIndicator : ViewModel.Model.Reference);
                __builder2.AddAttribute(26, "BorderBottom", true);
                __builder2.CloseComponent();

                if (ViewModel.ShowClaimType)
                {
                    __builder2.OpenComponent<LabelAndValue>(27);
                    __builder2.AddAttribute(28, "Label", Fusion.MobileHealthFund.Core.Resources.AddClaimType);
                    // Reads IsThirdPartyClaim.Value, so this row relies on the nullable holding a
                    // value whenever ShowClaimType is true: true shows the third-party text and
                    // false shows the first-party text.
                    __builder2.AddAttribute(29, "Value", ViewModel.Model.IsThirdPartyClaim.Value ? Fusion.MobileHealthFund.Core.Resources.AddClaimTypeThirdPary : Fusion.MobileHealthFund.Core.Resources.AddClaimTypeFirstPary);
                    __builder2.AddAttribute(30, "BorderBottom", true);
                    __builder2.CloseComponent();
                }

                __builder2.OpenComponent<CheckBoxField>(31);
                __builder2.AddAttribute(32, "Label", Fusion.MobileHealthFund.Core.Resources.SendEmailReceipt);
                __builder2.AddAttribute(33, "IsChecked", ViewModel.SendEmail);
                // The callback is created with this page as receiver, so toggling the box sets
                // SendEmail and the event is handled by this page, which lets the email section
                // below pick up the new state.
                __builder2.AddAttribute(34, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.SendEmail = __value));
                __builder2.CloseComponent();

                __builder2.AddMarkupContent(35, "\n\n            ");
                __builder2.OpenElement(36, "div");
                // The email field is hidden with CSS rather than left out of the tree. True gives
                // "display: ", which falls back to the browser default, and false gives "display:
                // none". The TextField stays mounted either way.
                __builder2.AddAttribute(37, "style", "display: " + (ViewModel.SendEmail ? "" : "none") + "");
                __builder2.AddAttribute(38, "b-v6yulab31k");
                __builder2.OpenComponent<TextField>(39);
                __builder2.AddAttribute(40, "Label", Fusion.MobileHealthFund.Core.Resources.Email);
                __builder2.AddAttribute(41, "EntryIconType", Fusion.MobileHealthFund.Core.Models.EntryIconType.Email);
                __builder2.AddAttribute(42, "InfoText", Fusion.MobileHealthFund.Core.Resources.ClaimSummaryEmailInfoText);
                __builder2.AddAttribute(43, "Value", ViewModel.Model.EmailAddress);
                __builder2.AddAttribute(44, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => ViewModel.Model.EmailAddress = __value));
                __builder2.CloseComponent();
                __builder2.CloseElement();

                __builder2.CloseElement();

                __builder2.AddMarkupContent(45, "\n\n        ");
                __builder2.OpenElement(46, "div");
                __builder2.AddAttribute(47, "class", "content-card__content-container acknowledgement");
                __builder2.AddAttribute(48, "b-v6yulab31k");

                __builder2.OpenElement(49, "div");
                __builder2.AddAttribute(50, "class", "acknowledgement__terms");
                __builder2.AddAttribute(51, "b-v6yulab31k");
                // TermsText is inserted as raw HTML through MarkupString rather than as encoded
                // text, so any tags in it are rendered as markup.
                __builder2.AddContent(52, (MarkupString)ViewModel.TermsText);
                __builder2.CloseElement();

                __builder2.AddMarkupContent(53, "\n\n            ");
                __builder2.OpenComponent<CheckBoxField>(54);
                __builder2.AddAttribute(55, "Label", Fusion.MobileHealthFund.Core.Resources.IAgreeWithTheAboveTerms);
                __builder2.AddAttribute(56, "IsChecked", ViewModel.HasAcceptedTerms);
                // Only records the choice on the view model. This page does not block Next when
                // HasAcceptedTerms is false.
                __builder2.AddAttribute(57, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.HasAcceptedTerms = __value));
                __builder2.CloseComponent();

                __builder2.CloseElement();
                }));
                __builder.CloseComponent();

            }
            else
            {
                __builder.OpenComponent<BaseContentPage>(58);
                __builder.AddAttribute(59, "ViewModel", (Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel)ViewModel);
                __builder.AddAttribute(60, "SubtitleDisabled", true);
                __builder.AddAttribute(61, "ChildContent", (RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<BaseDialog>(62);
                    // Fills the format placeholders of ClaimSubmittedText with NumberOfDays. For
                    // example, 5 is substituted wherever the resource has {0}.
                    __builder2.AddAttribute(63, "MainText", string.Format(Fusion.MobileHealthFund.Core.Resources.ClaimSubmittedText, ViewModel.NumberOfDays));
                    __builder2.AddAttribute(64, "Subtext", ViewModel.ReferenceText);
                    __builder2.AddAttribute(65, "Buttontext", Fusion.MobileHealthFund.Core.Resources.MakeAnotherClaim);
                    __builder2.AddAttribute(66, "Command", ViewModel.AnotherClaimCommand);
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
            }
            
        }
        /// <summary>
        /// Awaits SubmitCommand, so any exception it throws reaches the flow page that invoked
        /// NextCommand.
        /// </summary>
        private async Task Next()
        {
            await ViewModel.SubmitCommand.ExecuteAsync();
        }
    }
}
