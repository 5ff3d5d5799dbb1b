using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    public class HelpViewModel : BaseViewModel, IMvxViewModel<bool>
    {
        public HelpViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        /// <summary>The claims history opens help with true when the member has no claims yet; help shows the same either way.</summary>
        public void Prepare(bool parameter)
        {
        }
    }
}
