using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    /// <summary>The gateway declined the card: its reason, and the way back to the payment's summary.</summary>
    public class PaymentUnsuccessfulViewModel : BaseViewModel<string>
    {
        private string _paymentMessage;

        public PaymentUnsuccessfulViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MakeAPayment;
        }

        /// <summary>The gateway's reason for declining.</summary>
        public string PaymentMessage { get => _paymentMessage; set => SetProperty(ref _paymentMessage, value); }

        public IMvxAsyncCommand ReviewPaymentCommand => new MvxAsyncCommand(() => NavigationService.Close(this));

        public override void Prepare(string parameter)
        {
            PaymentMessage = string.IsNullOrWhiteSpace(parameter) ? Resources.PaymentDeclined : parameter;
        }
    }
}
