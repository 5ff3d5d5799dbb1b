using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    /// <summary>Changes the paid-to date from the payment's summary, and goes back to it.</summary>
    public class PaymentUpdateByDateViewModel : PaymentByDateBaseViewModel
    {
        public PaymentUpdateByDateViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public IMvxAsyncCommand UpdateCommand => new MvxAsyncCommand(async () =>
        {
            if (ApplyDate())
            {
                await NavigationService.Close(this);
            }
        });
    }
}
