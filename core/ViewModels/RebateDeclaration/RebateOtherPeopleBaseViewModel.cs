using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>
    /// The other people the policy covers, one entry for each the fund holds: each needs names, a
    /// date of birth before today and a gender, and one marked as a dependant child must be under
    /// the dependant age limit.
    /// </summary>
    public abstract class RebateOtherPeopleBaseViewModel : RebateDeclarationFlowViewModel
    {
        protected RebateOtherPeopleBaseViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.RebateOtherPeopleTitle;
            CurrentStep = 6;
        }

        /// <summary>The people as the fund holds them, offered as suggestions.</summary>
        public List<RebateDeclarationPerson> People => Declaration.Details.OtherPeople;

        /// <summary>The people as the member declares them, in the same order as People.</summary>
        public List<RebateDeclarationPerson> RebatePeople { get; private set; }

        protected override void Load()
        {
            RebatePeople = Declaration.OtherPeople?.Select(person => person.Copy()).ToList()
                ?? People.Select(person => PrefillMemberData ? person.Copy() : new RebateDeclarationPerson()).ToList();
        }

        protected override bool Apply()
        {
            var today = DateTime.Today;
            var valid = RebatePeople.Aggregate(true, (all, person) => person.Validate(today) && all);
            RaisePropertyChanged(nameof(RebatePeople));
            if (valid)
            {
                Declaration.OtherPeople = RebatePeople;
            }
            return valid;
        }
    }
}
