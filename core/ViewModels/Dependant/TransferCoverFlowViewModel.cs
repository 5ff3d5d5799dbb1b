using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Dependant
{
    /// <summary>
    /// A page of the dependant transfer flow, handed the request being built; the rules the
    /// flow's pages share are here too.
    /// </summary>
    public abstract class TransferCoverFlowViewModel : BaseViewModel<TransferCoverDetails>
    {
        protected TransferCoverFlowViewModel(IBvmConstructor bvmConstructor, int step = 0) : base(bvmConstructor)
        {
            ShowFlow(this, step);
        }

        public TransferCoverDetails TransferCoverDetails { get; private set; } = new TransferCoverDetails();

        public override void Prepare(TransferCoverDetails parameter) => TransferCoverDetails = parameter;

        /// <summary>The flow's title, and its steps with the page's one (0 for pages off the steps).</summary>
        public static void ShowFlow(BaseViewModel viewModel, int step)
        {
            viewModel.Title = Resources.TransferToSingleCoverPolicy;
            viewModel.Steps = new[] { Resources.TransferCoverStepDetails, Resources.TransferDependantCoverAddress, Resources.TransferCoverStepCover, Resources.TransferCoverStepReview };
            viewModel.CurrentStep = step;
        }

        /// <summary>A phone number to reach the dependant on is needed: a mobile or a landline.</summary>
        public static string PhoneError(string phoneNumber) => Validation.IsValidPhone(phoneNumber) ? null : Resources.ContactDetailsPhoneInvalid;

        /// <summary>The email may be left out, but not be wrong.</summary>
        public static string EmailError(string email) => string.IsNullOrWhiteSpace(email) || Validation.IsValidEmail(email) ? null : Resources.ContactDetailsEmailInvalid;

        /// <summary>Cover may start from today to a year from today, the days the date picker offers.</summary>
        public static string CoverStartDateError(DateTime? date)
        {
            var latest = DateTime.Today.AddYears(1);
            return date?.Date >= DateTime.Today && date?.Date <= latest ? null : string.Format(Resources.TransferCoverStartDateRange, latest.ToString("d MMMM yyyy"));
        }

        /// <summary>The membership's first dependant at or past the review age, who may move to their own cover.</summary>
        public static async Task<Person> FindDependant(IDataService dataService)
        {
            var membership = await dataService.GetMembership(default);
            return membership.People.FirstOrDefault(person => person.IsDependant && DashboardViewModel.AgeOn(person.BirthDate, DateTime.Today) >= DashboardViewModel.DependantReviewAge);
        }
    }
}
