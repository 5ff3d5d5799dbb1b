/*
 * A page bound to DocumentReferenceViewModel whose only behaviour besides routing and layout is
 * Next, which awaits the view model's NextCommand and completes when that command does.
 */
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Shared;
using Xamarin.Essentials;

namespace MobileHealthFund.Web.Pages.SubmitDocument
{
    [Route("/submitdocument/Documentreference")]
    [Layout(typeof(MenuLayout))]
    public partial class DocumentReferencePage : ViewModelComponent<DocumentReferenceViewModel>
    {
        private async Task Next()
        {
            await ViewModel.NextCommand.ExecuteAsync();
        }
    }
}
