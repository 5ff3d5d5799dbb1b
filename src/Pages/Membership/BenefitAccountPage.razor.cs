/*
 * Renders the benefit account screen as a BaseContentPage that wraps a description label and, once
 * the view model holds a benefit account, three list rows for the bank account name, BSB and
 * number. The view model is also passed down to BaseContentPage, and the name row's edit action
 * runs the view model's EditPaymentDetailsCommand.
 */
using Blazored.Modal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Services;
using MvvmCross;
using System;
using System.Threading.Tasks;
using UserDialogs = Acr.UserDialogs.UserDialogs;
using FusionCore = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.Membership
{
    [Route("/Membership/benefitaccount")]
    public class BenefitAccountPage : ViewModelComponent<FusionCore.ViewModels.Membership.BenefitAccountViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers stay fixed per source position so the renderer's diff can match
            // frames across renders, so keep each one unique and in source order when editing.
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(3, "span");
                content.AddAttribute(4, "class", "content-card__content-title font-subheadline-muted center-text");
                content.AddAttribute(5, "b-o4bqie3p3g");
                content.OpenComponent<SmartLabel>(6);
                content.AddAttribute(7, "Text", FusionCore.Resources.BenefitAccountViewDescription);
                content.AddAttribute(8, "DisableMargin", true);
                content.CloseComponent();
                content.CloseElement();

                // Until BenefitAccount is set, only the description renders; a null BankAccount
                // inside it still renders all three rows, each with an empty value.
                if (ViewModel.BenefitAccount is not null)
                {
                    content.OpenComponent<ListItem>(9);
                    content.AddAttribute(10, "Label", FusionCore.Resources.DDAccountName);
                    content.AddAttribute(11, "Value", ViewModel.BenefitAccount.BankAccount?.AccountName ?? "");
                    // The edit control shows only when CanEdit is true, and the callback runs the
                    // command with a null parameter and returns its task so ListItem can await it.
                    content.AddAttribute(12, "ShowEdit", ViewModel.CanEdit);
                    content.AddAttribute(13, "EditFunction", new Func<Task>(() => ViewModel.EditPaymentDetailsCommand.ExecuteAsync(null)));
                    content.CloseComponent();
                    content.AddMarkupContent(14, "\n        ");

                    content.OpenComponent<ListItem>(15);
                    content.AddAttribute(16, "Label", FusionCore.Resources.DDAccountBsb);
                    content.AddAttribute(17, "Value", ViewModel.BenefitAccount.BankAccount?.Bsb ?? "");
                    content.CloseComponent();
                    content.AddMarkupContent(18, "\n        ");

                    content.OpenComponent<ListItem>(19);
                    content.AddAttribute(20, "Label", FusionCore.Resources.DDAccountNumber);
                    content.AddAttribute(21, "Value", ViewModel.BenefitAccount.BankAccount?.AccountNumber ?? "");
                    content.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
    }
}
