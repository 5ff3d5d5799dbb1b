using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class StudentDeclarationViewModel : BaseViewModel
    {
        public StudentDeclarationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
