using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    /// <summary>
    /// Starts a premium payment: the member pays an amount or up to a date they pick, unless the
    /// membership is already paid as far ahead as a payment may reach.
    /// </summary>
    public class PaymentIntroViewModel : BaseViewModel
    {
        private PaymentModel _model = new PaymentModel();

        public PaymentIntroViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MakeAPayment;
            Steps = PaymentSteps;
            CurrentStep = 1;
        }

        /// <summary>The payment's steps: how to pay, the amount or date, the card, the review.</summary>
        public static string[] PaymentSteps => new[] { Resources.PaymentStepHowToPay, Resources.Amount, Resources.CreditCard, Resources.ReviewPayment };

        public bool AllowImmediatePayments => _model.Plan != null && _model.PaidTo < _model.MaximumPaymentAmount.Date;

        public string PaymentIntroDescription => _model.Plan == null
            ? null
            : string.Format(AllowImmediatePayments ? Resources.PaymentIntroDescription : Resources.PaymentIntroPaidInAdvance, _model.PaidTo.ToString(Resources.PayToDateFormat));

        public IMvxAsyncCommand AmountCommand => new MvxAsyncCommand(() => NavigationService.Navigate<PaymentAmountViewModel, PaymentModel>(new PaymentModel { Plan = _model.Plan }));

        public IMvxAsyncCommand DateCommand => new MvxAsyncCommand(() => NavigationService.Navigate<PaymentByDateViewModel, PaymentModel>(new PaymentModel { Plan = _model.Plan }));

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () => _model.Plan = await DataService.GetPlan(default));
            RaisePropertyChanged(nameof(AllowImmediatePayments));
            RaisePropertyChanged(nameof(PaymentIntroDescription));
        }
    }
}
