using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    /// <summary>
    /// The details page of a partner, dependant or newborn: the fields every one of them has, their
    /// errors, and the checks made before going on.
    /// </summary>
    public abstract class AddPersonDetailsViewModel : AddPeopleFlowViewModel
    {
        protected AddPersonDetailsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            NextCommand = new MvxAsyncCommand(async () =>
            {
                if (Validate())
                {
                    await GoOnFrom(0);
                }
            });
        }

        public string RelationShipErrorMessage { get; set; }
        public string GenderErrorMessage { get; set; }
        public string TitleErrorMessage { get; set; }
        public string FirstNameErrorMessage { get; set; }
        public string SureNameErrorMessage { get; set; }
        public string DOBErrorMessage { get; set; }
        public string EmailErrorMessage { get; set; }
        public string PhoneErrorMessage { get; set; }
        public string CoverStartDateErrorMessage { get; set; }

        /// <summary>Set by the date fields when their text is not a date in their range.</summary>
        public bool HasDOBError { get; set; }
        public bool HasStartDateError { get; set; }

        /// <summary>The earliest day cover may start.</summary>
        protected virtual DateTime MinEffectDate => DateTime.Today;

        public DateTime MaxEffectDate => DateTime.Today.AddDays(Rules.MaxCoverStartDays);

        public IMvxAsyncCommand NextCommand { get; }

        /// <summary>A new birth date is checked again on Next.</summary>
        public void DOBValueChanged(string value) => DOBErrorMessage = null;

        public void CoverStartValueChanged(string value) => CoverStartDateErrorMessage = null;

        /// <summary>The error for the birth date's own rule for this kind of person, or null.</summary>
        protected virtual string BirthDateError() => null;

        /// <summary>Sets each field's error; true when there are none.</summary>
        protected virtual bool Validate()
        {
            var person = NewPerson;
            RelationShipErrorMessage = Required(person.RelationshipTypeText, Resources.AddPeopleRelationshipRequired);
            GenderErrorMessage = Required(person.GenderText, Resources.AddPeopleGenderRequired);
            TitleErrorMessage = Required(person.TitleText, Resources.AddPeopleTitleRequired);
            FirstNameErrorMessage = Required(person.GivenName, Resources.AddPeopleFirstNameRequired);
            SureNameErrorMessage = Required(person.Surname, Resources.AddPeopleLastNameRequired);
            EmailErrorMessage = string.IsNullOrWhiteSpace(person.EmailAddress) || Validation.IsValidEmail(person.EmailAddress) ? null : Resources.AddPeopleEmailInvalid;
            PhoneErrorMessage = string.IsNullOrWhiteSpace(person.MobileNumber) || Validation.IsValidPhone(person.MobileNumber) ? null : Resources.AddPeoplePhoneInvalid;
            DOBErrorMessage = HasDOBError ? null : person.BirthDate == null ? Resources.AddPeopleDateOfBirthRequired : BirthDateError();
            CoverStartDateErrorMessage = HasStartDateError ? null
                : person.EffectiveDate == null ? Resources.AddPeopleCoverStartRequired
                : person.EffectiveDate < MinEffectDate || person.EffectiveDate > MaxEffectDate
                    ? string.Format(Resources.AddPeopleCoverStartRange, MinEffectDate.ToString("dd/MM/yyyy"), MaxEffectDate.ToString("dd/MM/yyyy"))
                    : null;
            return !HasDOBError && !HasStartDateError && new[]
            {
                RelationShipErrorMessage, GenderErrorMessage, TitleErrorMessage, FirstNameErrorMessage, SureNameErrorMessage,
                EmailErrorMessage, PhoneErrorMessage, DOBErrorMessage, CoverStartDateErrorMessage,
            }.All(error => error == null);
        }

        private static string Required(string value, string error) => string.IsNullOrWhiteSpace(value) ? error : null;
    }
}
