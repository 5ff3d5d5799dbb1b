/*
 * Lists the membership's covered people so the member can mark who needs a new card. Next collects
 * the people whose RequestCard flag is set. With none marked it shows an error; otherwise it
 * clears the error and passes the list to the summary page.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>The people on the membership, to choose who gets a new membership card.</summary>
    public class RequestCardViewModel : BaseViewModel
    {
        private List<Person> _people;

        public RequestCardViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuRequestCard;
            Subtitle = Resources.WhoNeedsANewCard;
            NextCommand = new MvxAsyncCommand(Next);
        }

        public List<Person> People { get => _people; set => SetProperty(ref _people, value); }

        /// <summary>Goes on to the order's review once at least one person is chosen.</summary>
        public IMvxAsyncCommand NextCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                var membership = await DataService.GetMembership(default);
                IsMembershipSuspended = membership.IsSuspended;
                // CoveredPeople is used here, not People, so only the people it holds can be
                // marked for a card.
                People = membership.CoveredPeople;
            });
        }

        private async Task Next()
        {
            // RequestCard is the per-person choice made on this page. A null People list gives an
            // empty choice, which leads to the error below.
            var chosen = People?.Where(person => person.RequestCard).ToList() ?? new List<Person>();
            if (chosen.Count == 0)
            {
                ErrorText = Resources.RequestCardNoPersonChosen;
                return;
            }
            // The error is cleared before navigating, so going back to this page does not show a
            // stale error.
            ErrorText = null;
            await NavigationService.Navigate<RequestCardSummaryViewModel, List<Person>>(chosen);
        }
    }
}
