/*
 * Other-people page code-behind; its only logic is Update, which awaits the view model's update
 * command with a null parameter.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.RebateDeclaration
{
    [Route("/rebatedeclaration/updateotherpeople")]
    public partial class RebateDeclarationUpdateOtherPeoplePage : ViewModelComponent<RebateDeclarationUpdateOtherPeopleViewModel>
    {
        private async Task Update()
        {
            await ViewModel.UpdateCommand.ExecuteAsync(null);
        }
    }
}
