/*
 * Collects a dependant's student declaration and sends it for the person in the shared details.
 * Submit checks every field, sets each error text, and stops if any error is set. Otherwise it
 * builds the request from the trimmed institution name, this year, the parsed final year, the
 * study period and the full-time flag. It opens the success page only when the call succeeds.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.Services.Api;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>
    /// A dependant's student declaration for this year: where they study, until when, that they
    /// study full time, and that it is all correct.
    /// </summary>
    public class StudentDeclarationViewModel : DependantFlowViewModel
    {
        public StudentDeclarationViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.StudentDeclarationTitle;
            SubmitCommand = new MvxAsyncCommand(Submit);
        }

        public string Heading => string.Format(Resources.StudentDeclarationHeading, GivenName);

        public string Description => Resources.AddPeopleStudentDeclarationMessage;

        public string StudentName => Person?.FullName;

        /// <summary>The year study is declared from: this one.</summary>
        public string Year => DateTime.Today.Year.ToString();

        /// <summary>
        /// Always true, so the final-year field is always collected.
        /// </summary>
        public bool CaptureYearOfStudyConcludes => true;

        public string YearConcludes { get; set; }

        public string YearConcludesErrorText { get; set; }

        public bool CaptureStudentStudyPeriod => true;

        /// <summary>
        /// These are the fixed period choices, and the selected string is sent as it is.
        /// </summary>
        public List<string> StudyPeriodsList { get; } = new List<string> { "Full year", "Semester 1", "Semester 2" };

        /// <summary>
        /// Starts on the first choice, so a period is sent even if the user never picks one.
        /// </summary>
        public string SelectedStudyPeriod { get; set; } = "Full year";

        public string InstitutionName { get; set; }

        public string InstitutionNameErrorText { get; set; }

        public bool ShowFullTimeDeclaration => true;

        public bool HasAcceptedStudentFullTime { get; set; }

        public string HasAcceptedStudentFullTimeErrorText { get; set; }

        public bool HasAccepted { get; set; }

        public string HasAcceptedErrorText { get; set; }

        public IMvxAsyncCommand SubmitCommand { get; }

        private async Task Submit()
        {
            // Read once, so every check and the request use the same year.
            var thisYear = DateTime.Today.Year;
            InstitutionNameErrorText = string.IsNullOrWhiteSpace(InstitutionName) ? Resources.StudentInstitutionRequired : null;
            // After trimming, accepts a whole number from thisYear to thisYear + 10 inclusive. For
            // example, thisYear + 2 passes, while thisYear - 1, thisYear + 11 and non-numbers
            // fail. The error message shows both bounds.
            YearConcludesErrorText = int.TryParse(YearConcludes?.Trim(), out var concludes) && concludes >= thisYear && concludes <= thisYear + 10
                ? null : string.Format(Resources.StudentYearConcludesInvalid, thisYear, thisYear + 10);
            HasAcceptedStudentFullTimeErrorText = HasAcceptedStudentFullTime ? null : Resources.StudentMustStudyFullTime;
            HasAcceptedErrorText = HasAccepted ? null : Resources.YouMustConfirmTheDeclaration;
            // All four checks have already run, so every failing field shows its error, not just
            // the first.
            if (InstitutionNameErrorText != null || YearConcludesErrorText != null || HasAcceptedStudentFullTimeErrorText != null || HasAcceptedErrorText != null)
            {
                return;
            }
            // Reaching this line means every check passed. concludes therefore holds the in-range
            // year parsed above, and InstitutionName is not null or blank.
            var declaration = new StudentDeclarationRequest(InstitutionName.Trim(), thisYear, concludes, SelectedStudyPeriod, HasAcceptedStudentFullTime);
            // The success page opens only when RunBusy yields true.
            if (await RunBusy(() => DataService.SubmitStudentDeclaration(Person.PersonId, declaration, default)))
            {
                await GoTo<StudentDeclarationSuccessViewModel>();
            }
        }
    }
}
