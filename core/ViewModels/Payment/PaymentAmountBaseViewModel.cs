using System.Globalization;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    /// <summary>
    /// The amount the member types, and the paid-to date it buys: at least one day's premium, and
    /// no more than pays to the furthest date allowed.
    /// </summary>
    public abstract class PaymentAmountBaseViewModel : BaseViewModel<PaymentModel>
    {
        private string _paymentAmount;
        private string _paymentAmountErrorMessage;
        private DateTime? _newPaidTo;
        private string _maximumMonthsMessage;

        protected PaymentAmountBaseViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MakeAPayment;
            Steps = PaymentIntroViewModel.PaymentSteps;
            CurrentStep = 2;
            CalculatePaidToDateCommand = new MvxAsyncCommand(() =>
            {
                CalculatePaidToDate();
                return Task.CompletedTask;
            }, allowConcurrentExecutions: true);
        }

        public PaymentModel Model { get; private set; } = new PaymentModel();

        /// <summary>The amount as typed, with its leading "$".</summary>
        public string PaymentAmount { get => _paymentAmount; set => SetProperty(ref _paymentAmount, value); }
        public string PaymentAmountErrorMessage { get => _paymentAmountErrorMessage; set => SetProperty(ref _paymentAmountErrorMessage, value); }
        public DateTime? NewPaidTo { get => _newPaidTo; set => SetProperty(ref _newPaidTo, value); }

        /// <summary>Shown in place of the new paid-to date when the amount goes past the furthest date.</summary>
        public string MaximumMonthsMessage { get => _maximumMonthsMessage; set => SetProperty(ref _maximumMonthsMessage, value); }

        public IMvxAsyncCommand CalculatePaidToDateCommand { get; }

        public override void Prepare(PaymentModel parameter)
        {
            Model = parameter;
            if (Model.Amount.HasValue && Model.IsPayByAmount)
            {
                PaymentAmount = "$" + Model.Amount.Value.ToString("0.00", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Loads the plan when a link opened the page without one.</summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            if (Model.Plan == null)
            {
                await RunBusy(async () => Model.Plan = await DataService.GetPlan(default));
                // A link to clear arrears starts with the amount that pays up to today.
                if (Model.ShowArrears && Model.PaidTo < DateTime.Today)
                {
                    PaymentAmount = "$" + Model.AmountFor(DateTime.Today).ToString("0.00", CultureInfo.InvariantCulture);
                }
                RaisePropertyChanged(nameof(Model));
            }
            CalculatePaidToDate();
        }

        /// <summary>The typed amount, or null when it isn't a sum of dollars and cents.</summary>
        protected decimal? ParsedAmount =>
            decimal.TryParse(PaymentAmount?.Replace("$", string.Empty).Replace(",", string.Empty).Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out var amount)
            && amount == Math.Round(amount, 2) ? amount : null;

        private void CalculatePaidToDate()
        {
            PaymentAmountErrorMessage = null;
            var amount = ParsedAmount;
            var maximum = Model.MaximumPaymentAmount;
            MaximumMonthsMessage = amount > maximum.Amount
                ? string.Format(Resources.PaymentMaximumMonthsMessage, PaymentModel.MaximumMonthsInAdvance, maximum.Amount.ToString("#,##0.00", CultureInfo.InvariantCulture), maximum.Date.ToString(Resources.PayToDateFormat))
                : null;
            NewPaidTo = amount > 0 && MaximumMonthsMessage == null && Model.Plan != null ? Model.PaidToFor(amount.Value) : null;
        }

        /// <summary>Checks the amount against its bounds and, when it passes, puts it on the payment.</summary>
        protected bool ApplyAmount()
        {
            CalculatePaidToDate();
            var amount = ParsedAmount;
            PaymentAmountErrorMessage = amount == null ? Resources.PaymentAmountRequired
                : amount < Model.MinimumAmount ? string.Format(Resources.PaymentAmountTooSmall, Model.MinimumAmount.ToString("#,##0.00", CultureInfo.InvariantCulture))
                : amount > Model.MaximumPaymentAmount.Amount ? string.Format(Resources.PaymentAmountTooLarge, Model.MaximumPaymentAmount.Amount.ToString("#,##0.00", CultureInfo.InvariantCulture))
                : null;
            if (PaymentAmountErrorMessage != null)
            {
                return false;
            }
            Model.IsPayByAmount = true;
            Model.Amount = amount;
            Model.NewPaidTo = NewPaidTo;
            return true;
        }
    }
}
