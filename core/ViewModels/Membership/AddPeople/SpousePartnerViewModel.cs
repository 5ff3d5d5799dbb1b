using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    /// <summary>A spouse or partner's details.</summary>
    public class SpousePartnerViewModel : AddPersonDetailsViewModel
    {
        public SpousePartnerViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.AddPeopleSpousePartnerSubtitle;
        }

        /// <summary>Only a person with Medicare can register for the government rebate.</summary>
        public bool ShowRebateField => NewPerson.HaveMedicare;

        protected override bool Validate()
        {
            NewPerson.IsRebateApplicant &= ShowRebateField;
            NewPerson.CardRequested = true;
            return base.Validate();
        }
    }
}
