using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Shared;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Membership.UpdateCover
{
    [Layout(typeof(RegisterHeaderLayout))]
    [Route("/membership/updatecover/updatecovererror")]
    public partial class UpdateCoverErrorPage : ViewModelComponent<UpdateCoverErrorViewModel>
    {}
}
