/*
 * Code-behind for a Blazor card component: the parent sets the title, spacing flags, busy text and
 * header selector entries, and a header selection is parsed to an integer and passed back through
 * OnHeaderSelected.
 */
using Fusion.MobileHealthFund.Core.Extensions;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;

namespace MobileHealthFund.Web.Components
{
    public partial class BaseContentCard : ComponentBase
    {
        /// <summary>
        /// Set once when the instance is constructed, so each card gets its own GUID string.
        /// </summary>
        public string UniqueId = Guid.NewGuid().ToString();

        [Parameter] 
        public string Title { get; set; }
        [Parameter]
        public bool ContentPaddingDisabled{ get; set; }
        [Parameter]
        public bool AddContainerGap { get; set; }
        [Parameter]
        public bool AddTopMargin { get; set; }
        [Parameter]
        public bool AddBottomMargin { get; set; }
        [Parameter] 
        public RenderFragment ChildContent { get; set; }
        [Parameter]
        public bool IsBusy { get; set; }
        [Parameter]
        public string IsBusyTitle { get; set; }
        [Parameter] 
        public string IsBusyDescription { get; set; }
        [Parameter] 
        public IDictionary<string,string> HeaderSelectorItems { get; set; }
        [Parameter] 
        public string SelectedHeaderItem { get; set; }

        private void HeaderOptionSelected(ChangeEventArgs e)
        {
            // The value must be a whole-number string: "3" raises OnHeaderSelected with 3, while a
            // null or non-numeric value throws before the callback runs.
            var valueString = e.Value.ToString();
            OnHeaderSelected.InvokeAsync(int.Parse(valueString));
        }

        [Parameter] 
        public EventCallback<int> OnHeaderSelected { get; set; }

    }
}
