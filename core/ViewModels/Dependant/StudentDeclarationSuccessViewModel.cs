using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    public class StudentDeclarationSuccessViewModel : BaseViewModel
    {
        public StudentDeclarationSuccessViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
