/*
 * Checks the institution and the accepted declaration when Next is pressed, and continues through
 * GoOnFrom only when both pass; on arrival it fills in the study year.
 */
using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    /// <summary>The student declaration of a new adult dependant who studies full time.</summary>
    public class StudentDeclarationViewModel : AddPeopleFlowViewModel
    {
        private string _schoolErrorMessage;

        public StudentDeclarationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.AddPeopleStudentDeclarationSubtitle;
            NextCommand = new MvxAsyncCommand(async () =>
            {
                SchoolErrorMessage = string.IsNullOrWhiteSpace(NewPerson.StudentDeclarationInstitution) ? Resources.StudentInstitutionRequired : null;
                // Both checks run before the test below, so a missing institution and an unticked
                // declaration are shown together.
                ErrorText = HasAcceptedTerm ? null : Resources.YouMustConfirmTheDeclaration;
                if (SchoolErrorMessage == null && ErrorText == null)
                {
                    await GoOnFrom(1);
                }
            });
        }

        public string SchoolErrorMessage { get => _schoolErrorMessage; set => SetProperty(ref _schoolErrorMessage, value); }

        public bool HasAcceptedTerm { get; set; }

        public IMvxAsyncCommand NextCommand { get; }

        /// <summary>Study is declared from this year.</summary>
        public override void Prepare(AddMembershipPeopleRequest parameter)
        {
            base.Prepare(parameter);
            // Only a missing year is set, to the current year as text, so a year already entered
            // is kept, for example when the same person is edited again.
            NewPerson.StudentYearText ??= DateTime.Today.Year.ToString();
        }
    }
}
