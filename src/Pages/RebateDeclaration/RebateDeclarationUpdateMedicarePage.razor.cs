/*
 * Medicare page code-behind: it copies the acceptance checkbox value into the view model, wraps
 * the view model's card colour strings as selectable items, and runs the update command with no
 * parameter.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    [Route("/rebatedeclaration/updatemedicare")]
    public partial class RebateDeclarationUpdateMedicarePage : ViewModelComponent<RebateDeclarationUpdateMedicareViewModel>
    {
        private void HasAcceptedChangedHandler(bool e)
        {
            ViewModel.HasAccepted = e;
        }

        private List<ISelectableItem>? SelectableCardColourItems
        {
            // A null view model or colour list yields null, not an empty list, and each read
            // builds a new list.
            get => ViewModel?.MedicareCardColours?.Select<string, ISelectableItem>(i => new SelectableItem()
            {
                Name = i
            }).ToList();
        }

        private async Task Update()
        {
            await ViewModel.UpdateCommand.ExecuteAsync(null);
        }
    }
}
