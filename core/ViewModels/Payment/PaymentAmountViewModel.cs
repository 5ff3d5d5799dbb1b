using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    /// <summary>The member pays an amount they type; a link may open it to clear arrears.</summary>
    public class PaymentAmountViewModel : PaymentAmountBaseViewModel
    {
        public PaymentAmountViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public IMvxAsyncCommand NextCommand => new MvxAsyncCommand(async () =>
        {
            if (ApplyAmount())
            {
                await NavigationService.Navigate<PaymentCreditCardViewModel, PaymentModel>(Model);
            }
        });
    }
}
