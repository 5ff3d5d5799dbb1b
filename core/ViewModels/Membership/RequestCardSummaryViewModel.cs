/*
 * Reviews a card order before it is sent. The people chosen on the previous page arrive through
 * Prepare, and the postal address is loaded in Initialize. Placing the order sends the people's
 * ids and moves on to the success page.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>The card order for review: who the cards are for and where they are posted.</summary>
    public class RequestCardSummaryViewModel : BaseViewModel<List<Person>>
    {
        private Address _postalAddress;

        public RequestCardSummaryViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuRequestCard;
            Subtitle = Resources.RequestANewCard;
            PlaceOrderCommand = new MvxAsyncCommand(PlaceOrder);
        }

        /// <summary>
        /// This starts empty so that PlaceOrder has a list to read even before Prepare supplies the
        /// chosen people.
        /// </summary>
        public List<Person> People { get; private set; } = new List<Person>();

        public Address PostalAddress { get => _postalAddress; set => SetProperty(ref _postalAddress, value); }

        /// <summary>Orders the cards and shows the order placed.</summary>
        public IMvxAsyncCommand PlaceOrderCommand { get; }

        public override void Prepare(List<Person> parameter)
        {
            People = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The address is only shown for review; the order itself sends person ids alone.
            await RunBusy(async () => PostalAddress = await DataService.GetCardPostalAddress(default));
        }

        private async Task PlaceOrder()
        {
            // Only the ids of the chosen people are sent. The success page opens only when RunBusy
            // reports true.
            if (await RunBusy(() => DataService.RequestCards(People.Select(person => person.PersonId), default)))
            {
                await NavigationService.Navigate<RequestCardSuccessViewModel>();
            }
        }
    }
}
