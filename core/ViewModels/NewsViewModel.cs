/*
 * Page view model with no state or commands of its own; everything comes from BaseViewModel.
 */
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class NewsViewModel : BaseViewModel
    {
        public NewsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
