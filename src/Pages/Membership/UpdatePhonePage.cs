/*
 * Shows a single phone text field inside a BaseContentPage, two-way bound to
 * ViewModel.PhoneNumber, and the page's update action runs the view model's UpdateCommand. Error
 * display is driven entirely by PhoneNumberErrorMessage: the text is passed as ErrorText and the
 * error state is derived from it. Setting or clearing that message in the view model therefore
 * shows or hides the error on the next render.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Membership
{
    /// <summary>
    /// 5. Member details | Member/Dependants - Update phone number.
    /// </summary>
    [Route("/Membership/updatephone")]
    public class UpdatePhonePage : ViewModelComponent<UpdatePhoneViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseContentPage>(0);
            __builder.AddAttribute(1, "ViewModel", (Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel)ViewModel);
            // This page does no checking of the number before awaiting UpdateCommand.
            __builder.AddAttribute(
                2,
                "UpdateFunction",
                (Func<Task>)(async () =>
                {
                    await ViewModel.UpdateCommand.ExecuteAsync();
                }));
            __builder.AddAttribute(
                3,
                "ChildContent",
                (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenElement(0, "div");
                    __builder2.AddAttribute(1, "class", "content-card__content-container-margin-top content-card__content-container-margin-bottom");
                    __builder2.OpenComponent<MobileHealthFund.Web.Components.TextField>(2);
                    __builder2.AddAttribute(3, "Label", Fusion.MobileHealthFund.Core.Resources.Phone);
                    __builder2.AddAttribute(4, "EntryIconType", EntryIconType.Email);
                    __builder2.AddAttribute(
                        5,
                        "ErrorText",
                        ViewModel.PhoneNumberErrorMessage);
                    // IsError is true only when the message has at least one non-whitespace
                    // character. A null message, an empty string or "   " leaves the field in its
                    // normal state, while "Invalid" turns the error on.
                    __builder2.AddAttribute(
                        6,
                        "IsError",
                        !String.IsNullOrWhiteSpace(ViewModel.PhoneNumberErrorMessage));
                    __builder2.AddAttribute(
                        7,
                        "Value",
                        ViewModel.PhoneNumber);
                    // Each edit is written back to PhoneNumber exactly as received; no trimming or
                    // formatting happens on this page.
                    __builder2.AddAttribute(
                        8,
                        "ValueChanged",
                        EventCallback.Factory.Create<string>(
                            this,
                            (Action<string>)((__value) =>
                            {
                                ViewModel.PhoneNumber = __value;
                            })));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }));
            __builder.CloseComponent();
        }
    }
}
