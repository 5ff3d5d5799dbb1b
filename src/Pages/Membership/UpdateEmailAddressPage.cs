/*
 * Shows a single email text field inside a BaseContentPage and hands the page's update action to
 * the view model's UpdateCommand. The field is two-way bound: it displays ViewModel.EmailAddress,
 * and every value the TextField reports through ValueChanged is written back to that property.
 * UpdateCommand therefore works from whatever the user last entered.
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
    /// 5. Member details | Member/Dependants - Update email address.
    /// </summary>
    [Route("/Membership/updateemailaddress")]
    public class UpdateEmailAddressPage : ViewModelComponent<UpdateEmailAddressViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseContentPage>(0);
            __builder.AddAttribute(1, "ViewModel", (Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel)ViewModel);
            // This page does no checking of the address before awaiting UpdateCommand.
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
                    __builder2.AddAttribute(3, "Label", Fusion.MobileHealthFund.Core.Resources.Email);
                    __builder2.AddAttribute(4, "EntryIconType", EntryIconType.Email);
                    __builder2.AddAttribute(
                        5,
                        "Value",
                        ViewModel.EmailAddress);
                    // The callback is created with this page as its receiver, so Blazor dispatches
                    // each edit through this component. Values are stored exactly as received,
                    // with no trimming.
                    __builder2.AddAttribute(
                        6,
                        "ValueChanged",
                        EventCallback.Factory.Create<string>(
                            this,
                            (Action<string>)((__value) =>
                            {
                                ViewModel.EmailAddress = __value;
                            })));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }));
            __builder.CloseComponent();
        }
    }
}
