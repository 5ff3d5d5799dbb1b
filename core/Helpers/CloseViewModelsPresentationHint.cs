using MvvmCross.ViewModels;

namespace Fusion.MobileHealthFund.Core.Helpers
{
    /// <summary>Asks the navigation service to drop these view models from its history.</summary>
    public class CloseViewModelsPresentationHint : MvxPresentationHint
    {
        public CloseViewModelsPresentationHint(params Type[] viewModelTypes)
        {
            ViewModelTypes = viewModelTypes;
        }

        public Type[] ViewModelTypes { get; }
    }
}
