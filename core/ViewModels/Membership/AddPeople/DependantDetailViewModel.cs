using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    /// <summary>
    /// A dependant's details. One of the review age or more is asked whether they study full
    /// time (a student goes on to the student declaration) and whether they are transferring.
    /// </summary>
    public class DependantDetailViewModel : AddPersonDetailsViewModel
    {
        public DependantDetailViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.AddPeopleDependantSubtitle;
        }

        public bool ShowStudentField => IsAdultDependant;

        public bool ShowOver18MembershipCard => NewPerson.Age >= 18;

        public bool ShowUnder18MembershipCard => NewPerson.Age < 18;

        protected override string BirthDateError() =>
            NewPerson.Age >= Rules.MaxDependentAge ? string.Format(Resources.AddPeopleDependantTooOld, Rules.MaxDependentAge) : null;

        protected override bool Validate()
        {
            if (!ShowStudentField)
            {
                NewPerson.IsStudent = false;
                NewPerson.TransferringHealthFund = false;
            }
            NewPerson.CardRequested = ShowOver18MembershipCard;
            return base.Validate();
        }
    }
}
