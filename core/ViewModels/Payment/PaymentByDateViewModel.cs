using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    /// <summary>The member picks the date to pay up to and sees what it costs.</summary>
    public class PaymentByDateViewModel : PaymentByDateBaseViewModel
    {
        public PaymentByDateViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public IMvxAsyncCommand NextCommand => new MvxAsyncCommand(async () =>
        {
            if (ApplyDate())
            {
                await NavigationService.Navigate<PaymentCreditCardViewModel, PaymentModel>(Model);
            }
        });
    }
}
