/*
 * Shows a review step before feedback is sent: an autoplaying animation, then the chosen feedback
 * type and the message as read-only labels, then the sender's name. When ViewModel.IsNameEditable
 * is true, the name is a TextField bound two-way to ViewModel.Model.Name; otherwise it is a
 * read-only label. The surrounding BaseFlowPage's next action is this page's Next, which runs the
 * view model's SubmitCommand. Whatever the model holds at that moment, including an edited name,
 * is therefore what SubmitCommand works with.
 */
using Microsoft.AspNetCore.Components;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Feedback;
using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Feedback
{
    /// <summary>
    /// Maps "/feedback/summary" to this page inside MenuLayout.
    /// </summary>
    [Route("/feedback/summary")]
    [Layout(typeof(MenuLayout))]

    public class FeedbackSummaryPage_ : ViewModelComponent<FeedbackSummaryViewModel>
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MobileHealthFund.Web.Components.BaseFlowPage>(0);
            __builder.AddAttribute(1, "ViewModel", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
            // The flow page's forward action is wired to Next, so on this page it runs
            // SubmitCommand rather than a NextCommand.
            __builder.AddAttribute(2, "NextCommand", (System.Func<System.Threading.Tasks.Task>)(Next));
            __builder.AddAttribute(3, "ShowSignInHelpMessage", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(5, "div");
                __builder2.AddAttribute(6, "class", "review-image-div");
                __builder2.AddAttribute(7, "b-gwplexkg23");
                // Plays the "review" animation automatically, with a Delay value of 200 passed to
                // the Animation component.
                __builder2.OpenComponent<MobileHealthFund.Web.Components.Animation>(8);
                __builder2.AddAttribute(9, "Autoplay", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.AddAttribute(10, "Delay", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(200));
                __builder2.AddAttribute(11, "AnimationName", (object)"review");
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(13, "\n\n    ");
                __builder2.OpenComponent<MobileHealthFund.Web.Components.CustomLabel>(14);
                __builder2.AddAttribute(15, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.FeedbackType));
                // The type text comes from ViewModel.SelectedFeedback, a string prepared by the
                // view model, not directly from Model.Type.
                __builder2.AddAttribute(16, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.SelectedFeedback));
                __builder2.AddAttribute(17, "EntryIconType", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(Fusion.MobileHealthFund.Core.Models.EntryIconType.None));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(18, "\n\n    ");
                __builder2.OpenComponent<MobileHealthFund.Web.Components.CustomLabel>(19);
                __builder2.AddAttribute(20, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.YourFeedback));
                __builder2.AddAttribute(21, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.Model.Message));
                __builder2.AddAttribute(22, "EntryIconType", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(Fusion.MobileHealthFund.Core.Models.EntryIconType.None));
                __builder2.CloseComponent();

                // The two branches use different component types and sequence numbers, so a change
                // in IsNameEditable replaces the name control rather than updating it in place.
                if (ViewModel.IsNameEditable)
                {
                    __builder2.OpenComponent<MobileHealthFund.Web.Components.TextField>(23);
                    // The editable field is labelled with the LastName resource, while the
                    // read-only label below uses Name; both show the same Model.Name value.
                    __builder2.AddAttribute(24, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.LastName));
                    __builder2.AddAttribute(25, "EntryIconType", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(Fusion.MobileHealthFund.Core.Models.EntryIconType.Meerkat));
                    __builder2.AddAttribute(26, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.Model.Name));
                    // This callback is the write half of the two-way binding: each value the
                    // TextField reports is assigned to ViewModel.Model.Name. The page then
                    // re-renders and passes that value back in as Value.
                    __builder2.AddAttribute(27, "ValueChanged", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ViewModel.Model.Name = __value, ViewModel.Model.Name))));
                    __builder2.CloseComponent();
                }
                else
                {
                    // When the name is not editable it is shown as plain text, and any Model.Name
                    // value set earlier in the flow is kept unchanged.
                    __builder2.OpenComponent<MobileHealthFund.Web.Components.CustomLabel>(28);
                    __builder2.AddAttribute(29, "Label", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Fusion.MobileHealthFund.Core.Resources.Name));
                    __builder2.AddAttribute(30, "Value", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.Model.Name));
                    __builder2.AddAttribute(31, "EntryIconType", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(EntryIconType.None));
                    __builder2.CloseComponent();
                }
            }));
            __builder.CloseComponent();
        }

        private string selectedType { get; set; }

        /// <summary>
        /// Runs SubmitCommand with a null parameter. Model.Name already holds any edits, because
        /// the binding above writes on every change the TextField reports.
        /// </summary>
        private async Task Next()
        {
            await ViewModel.SubmitCommand.ExecuteAsync(null);
        }
    }

}
