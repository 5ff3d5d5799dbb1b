using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    /// <summary>
    /// A newborn's details. A child past the newborn age can be added as a dependant instead;
    /// a newborn's cover may start as early as their birth.
    /// </summary>
    public class NewBornDetailViewModel : AddPersonDetailsViewModel
    {
        public NewBornDetailViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.AddPeopleNewBornSubtitle;
            AddAsDependentCommand = new MvxAsyncCommand(() =>
            {
                NewPerson.AddPeopleType = AddPeopleType.Dependant;
                return GoTo<DependantDetailViewModel>();
            });
        }

        /// <summary>The earliest birth date of a newborn.</summary>
        public DateTime MinDOB => DateTime.Today.AddMonths(-Rules.MaximumNewbornAgeMonths).AddDays(1);

        public string NewBornMustBeUnder => string.Format(Resources.NewbornsMustBeWnderMonthsOfAge, Rules.MaximumNewbornAgeMonths);

        protected override DateTime MinEffectDate => NewPerson.BirthDate ?? DateTime.Today;

        /// <summary>Goes on with the child as a dependant, keeping what was entered.</summary>
        public IMvxAsyncCommand AddAsDependentCommand { get; }

        protected override string BirthDateError() => NewPerson.BirthDate < MinDOB ? NewBornMustBeUnder : null;
    }
}
