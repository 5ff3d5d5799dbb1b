using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>The request is sent: the fund will contact the dependant.</summary>
    public class DependantTransferCoverSuccessViewModel : TransferCoverFlowViewModel
    {
        public DependantTransferCoverSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public string DependantName => TransferCoverDetails.Person?.GivenName;

        /// <summary>Whether the flow began with the transfer itself, which sets how far back the page's button goes.</summary>
        public bool ShowTransfer => TransferCoverDetails.ShowTransfer;
    }
}
