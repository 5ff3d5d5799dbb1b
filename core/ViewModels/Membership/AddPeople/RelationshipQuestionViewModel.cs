using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    public class RelationshipQuestionViewModel : BaseViewModel
    {
        public RelationshipQuestionViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }
    }
}
