/*
 * A page bound to DocumentIntroViewModel whose only action, Next, awaits the view model's
 * NextCommand, so any checks or navigation for this step happen there.
 */
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.SubmitDocument
{
    [Route("/submitdocument/documentIntro")]
    [Layout(typeof(MenuLayout))]
    public partial class DocumentIntroPage : ViewModelComponent<DocumentIntroViewModel>
    {
        private async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync();
        }
    }
}
