/*
 * An amount page reached from the summary's edit command. The base class's ApplyAmount decides
 * whether the entry is kept, and the page closes only when it returns true.
 */
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    /// <summary>Changes the amount from the payment's summary, and goes back to it.</summary>
    public class PaymentUpdateAmountViewModel : PaymentAmountBaseViewModel
    {
        public PaymentUpdateAmountViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public IMvxAsyncCommand UpdateCommand => new MvxAsyncCommand(async () =>
        {
            if (ApplyAmount())
            {
                await NavigationService.Close(this);
            }
        });
    }
}
