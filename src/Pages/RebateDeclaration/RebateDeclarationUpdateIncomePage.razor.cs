/*
 * Income page code-behind: Update asks browser JavaScript for the checked value of the
 * "radioTiers" radio group, sets an error text when none is chosen, and otherwise passes the
 * parsed integer tier id to the view model's update-with-tier command.
 */
using System.Globalization;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;
using Microsoft.JSInterop;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    [Route("/rebatedeclaration/updateincome")]
    public partial class RebateDeclarationUpdateIncomePage : ViewModelComponent<RebateDeclarationUpdateIncomeViewModel>
    {
        private async Task Update()
        {
            var value = await JS.InvokeAsync<string>("getRadioValue", "radioTiers");

            if (string.IsNullOrEmpty(value))
            {
                ViewModel.ErrorText = Resources.PleaseSelectAnOption;
            }
            else
            {
                // A non-numeric value is ignored: no error text is set and the command does not
                // run.
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var tierId))
                {
                    await ViewModel.UpdateWithTierCommand.ExecuteAsync(tierId);
                }
            }
        }
    }
}
