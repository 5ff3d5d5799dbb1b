using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class StudentStatusViewModel : BaseViewModel
    {
        public StudentStatusViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
