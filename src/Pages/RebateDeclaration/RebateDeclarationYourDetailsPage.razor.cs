/*
 * Code-behind for a page component that turns its view model's state code strings into selectable
 * items for the page markup.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using MobileHealthFund.Web.Components;
using Resources = Fusion.MobileHealthFund.Core.Resources;

namespace MobileHealthFund.Web.Pages.RebateDeclaration;

public partial class RebateDeclarationYourDetailsPage : ViewModelComponent<RebateDeclarationYourDetailsViewModel>
{
    /// <summary>
    /// Yields null when ViewModel or StateCodes is null, and builds a new list of items on every
    /// read.
    /// </summary>
    private List<ISelectableItem> SelectableStateCodes => ViewModel?.StateCodes?.Select(i => (ISelectableItem)new SelectableItem { Name = i })?.ToList();
}
