using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    public class StudentDeclarationViewModel : BaseViewModel
    {
        public StudentDeclarationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
