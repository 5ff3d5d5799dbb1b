/*
 * Renders a screen for changing a dependant's transfer cover type: one dropdown inside a content
 * page, listing the view model's CoverTypes with the blank item flag set. The dropdown is bound to
 * the view model's own CoverType property rather than a nested details object. Choosing an item
 * writes CoverType at once, and the update button awaits the view model's UpdateCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using Core = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.Dependant
{
    [Route("/dependant/TransferCoverUpdateCoverType")]
    public class DependantTransferCoverUpdateCoverTypePage : ViewModelComponent<DependantTransferCoverUpdateCoverTypeViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<BaseContentPage>(0);
            __builder.AddAttribute(1, "ViewModel", (Core.ViewModels.BaseViewModel)ViewModel);
            __builder.AddAttribute(2, "NextBtnText", Core.Resources.Update);
            __builder.AddAttribute(3, "UpdateFunction", new Func<Task>(Update));
            __builder.AddAttribute(4, "AddTopMargin", true);
            __builder.AddAttribute(5, "AddBottomMargin", true);
            __builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TextField>(7);
                content.AddAttribute(8, "Label", Core.Resources.CoverType);
                content.AddAttribute(9, "SelectableItems", SelectableItems);
                content.AddAttribute(10, "EntryIconType", Core.Models.EntryIconType.Dropdown);
                content.AddAttribute(11, "IncludeBlankSelectableItem", true);
                content.AddAttribute(12, "Value", ViewModel.CoverType);
                content.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<string>(this,
                    value => ViewModel.CoverType = value));
                content.CloseComponent();
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Each read projects CoverTypes into new SelectableItem objects, so three names give a
        /// three-item list; the ?. chain returns null instead of throwing when ViewModel or
        /// CoverTypes is null.
        /// </summary>
        private List<ISelectableItem> SelectableItems =>
            ViewModel?.CoverTypes
            ?.Select(i => new SelectableItem { Name = i })
            ?.ToList<ISelectableItem>();

        /// <summary>
        /// Handed to BaseContentPage as UpdateFunction; awaiting keeps the command's exceptions and
        /// completion on the returned task.
        /// </summary>
        private async Task Update()
        {
            await ViewModel.UpdateCommand.ExecuteAsync(null);
        }
    }
}
