/*
 * Renders the contribution account page by building its render tree by hand inside a
 * BaseContentPage wrapper bound to the view model. BuildContent reads ViewModel state in order: an
 * optional information notice, a description, the stored payment account as list items chosen by
 * account type, and, when plan details are enabled, the next debit date, premium and a dated
 * footer. Only the account-type row can offer an edit action, which runs the view model's payment
 * details command.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using MobileHealthFund.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Threading.Tasks;
using AccountType = Fusion.MobileHealthFund.Core.Models.PaymentDetail.AccountType;

namespace MobileHealthFund.Web.Pages.Membership
{
    [Route("/Membership/contributionaccount")]
    public class ContributionAccountPage : ViewModelComponent<ContributionAccountViewModel>
    {
        /// <summary>
        /// Added as a valueless attribute to each span element built here.
        /// </summary>
        private const string ScopeAttribute = "b-b7ynfjsrbo";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            // BuildContent is passed as the wrapper's ChildContent, so the page body renders
            // inside BaseContentPage.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildContent);
            builder.CloseComponent();
        }

        private void BuildContent(RenderTreeBuilder builder)
        {
            if (!string.IsNullOrWhiteSpace(ViewModel.InformationTitle))
            {
                builder.OpenComponent<InformationNotification>(3);
                builder.AddAttribute(4, "Title", ViewModel.InformationTitle);
                builder.AddAttribute(5, "Message", ViewModel.InformationMessage);
                builder.CloseComponent();
            }

            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "class", "font-subheadline-muted center-text content-card__content-title");
            builder.AddAttribute(8, ScopeAttribute);
            builder.AddContent(9, Resources.ContributionAccountViewDescriptionTop);
            builder.CloseElement();

            var account = ViewModel.ContributionAccount;
            if (account is not null)
            {
                // Sequence numbers are spaced so each helper's block fits before the next one,
                // which keeps each frame's sequence fixed across renders for diffing. For example,
                // AddAccountTypeItem at 10 uses 10 to 14, then AddListItem at 16 uses 16 to 18.
                // Account types outside these four cases add no rows, though the description below
                // still shows.
                switch (account.AccountType)
                {
                    case AccountType.CreditCard:
                        AddAccountTypeItem(builder, 10, Resources.CreditCard);
                        // Missing card or bank details fall back to an empty string, so the row
                        // still renders with a blank value.
                        AddListItem(builder, 16, Resources.CardHolderName, account.CreditCard?.CardHolderName ?? "");
                        AddListItem(builder, 20, Resources.CreditCardNumber, account.CreditCard?.MaskedCardNumber ?? "");
                        break;
                    case AccountType.DirectDebit:
                        AddAccountTypeItem(builder, 23, Resources.DebitAccount);
                        AddListItem(builder, 29, Resources.DDAccountName, account.BankAccount?.AccountName ?? "");
                        AddListItem(builder, 33, Resources.DDAccountBsb, account.BankAccount?.Bsb ?? "");
                        AddListItem(builder, 37, Resources.DDAccountNumber, account.BankAccount?.AccountNumber ?? "");
                        break;
                    case AccountType.Invoice:
                        AddAccountTypeItem(builder, 40, Resources.Invoice);
                        break;
                    case AccountType.Payroll:
                        AddAccountTypeItem(builder, 45, Resources.Payroll);
                        break;
                }

                if (!string.IsNullOrWhiteSpace(account.Description))
                {
                    builder.OpenElement(50, "span");
                    builder.AddAttribute(51, "class", "font-subheadline contribution-account-description");
                    builder.AddAttribute(52, ScopeAttribute);
                    builder.AddContent(53, account.Description);
                    builder.CloseElement();
                }
            }

            if (ViewModel.ShowContributionDetails && ViewModel.Plan is not null)
            {
                // With no account loaded, accountType is null, which differs from both Payroll and
                // Invoice, so the next debit date still appears if the plan has one.
                var accountType = account?.AccountType;
                if (ViewModel.Plan.DateNextContribution.HasValue && accountType != AccountType.Payroll && accountType != AccountType.Invoice)
                {
                    AddListItem(builder, 54, Resources.NextDebitDate, ViewModel.Plan.DateNextContributionString);
                }

                AddListItem(builder, 57, Resources.Premium, ViewModel.Plan.ContributionText);

                builder.OpenElement(60, "span");
                builder.AddAttribute(61, "class", "bottom-description font-subheadline center-text");
                builder.AddAttribute(62, ScopeAttribute);
                // Today's date, formatted day/month/year, fills the resource's first placeholder
                // and is read again on each render.
                builder.AddContent(63, string.Format(Resources.ContributionAccountDescriptionBelow, DateTime.Today.ToString("dd/MM/yyyy")));
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Builds the type row with an edit action. It uses sequence through sequence + 4, so
        /// callers leave five numbers free before their next block.
        /// </summary>
        private void AddAccountTypeItem(RenderTreeBuilder builder, int sequence, string value)
        {
            builder.OpenComponent<ListItem>(sequence);
            builder.AddAttribute(sequence + 1, "Label", Resources.Type);
            builder.AddAttribute(sequence + 2, "Value", value);
            builder.AddAttribute(sequence + 3, "ShowEdit", ViewModel.CanEdit);
            builder.AddAttribute(sequence + 4, "EditFunction", new Func<Task>(EditPaymentDetailsAsync));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses sequence through sequence + 2 and sets no edit attributes.
        /// </summary>
        private static void AddListItem(RenderTreeBuilder builder, int sequence, string label, string value)
        {
            builder.OpenComponent<ListItem>(sequence);
            builder.AddAttribute(sequence + 1, "Label", label);
            builder.AddAttribute(sequence + 2, "Value", value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs the view model's edit command with a null parameter and hands its task back to the
        /// caller without awaiting it.
        /// </summary>
        private Task EditPaymentDetailsAsync()
        {
            return ViewModel.EditPaymentDetailsCommand.ExecuteAsync(null);
        }
    }
}
