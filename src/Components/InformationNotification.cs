using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Models;

namespace MobileHealthFund.Web.Components
{
    public partial class InformationNotification
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [Parameter]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        [Parameter]
        public string Message { get; set; }
        #endregion
    }
}
