using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Payment
{
    /// <summary>
    /// The paid-to date the member picks, after the current one and no later than the furthest
    /// allowed, and the amount that pays up to it.
    /// </summary>
    public abstract class PaymentByDateBaseViewModel : BaseViewModel<PaymentModel>
    {
        private DateTime? _enteredDate;
        private decimal? _amount;
        private string _paymentByDateErrorMessage;

        protected PaymentByDateBaseViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MakeAPayment;
            Steps = PaymentIntroViewModel.PaymentSteps;
            CurrentStep = 2;
        }

        public PaymentModel Model { get; private set; } = new PaymentModel();

        /// <summary>Setting the date works out its amount, or says why the date can't be paid to.</summary>
        public DateTime? EnteredDate
        {
            get => _enteredDate;
            set
            {
                SetProperty(ref _enteredDate, value);
                PaymentByDateErrorMessage = DateError(value);
                Amount = value.HasValue && PaymentByDateErrorMessage == null ? Model.AmountFor(value.Value) : null;
            }
        }

        public decimal? Amount { get => _amount; set => SetProperty(ref _amount, value); }
        public string PaymentByDateErrorMessage { get => _paymentByDateErrorMessage; set => SetProperty(ref _paymentByDateErrorMessage, value); }

        public override void Prepare(PaymentModel parameter)
        {
            Model = parameter;
            if (Model.NewPaidTo.HasValue && !Model.IsPayByAmount)
            {
                EnteredDate = Model.NewPaidTo;
            }
        }

        private string DateError(DateTime? date)
        {
            if (date == null)
            {
                return null;
            }
            if (date.Value.Date <= Model.PaidTo)
            {
                return string.Format(Resources.PaymentDateTooEarly, Model.PaidTo.ToString(Resources.PayToDateFormat));
            }
            return date.Value.Date > Model.MaximumPaymentAmount.Date
                ? string.Format(Resources.PaymentDateTooLate, Model.MaximumPaymentAmount.Date.ToString(Resources.PayToDateFormat))
                : null;
        }

        /// <summary>Checks the date and, when it passes, puts it and its amount on the payment.</summary>
        protected bool ApplyDate()
        {
            PaymentByDateErrorMessage = EnteredDate == null ? Resources.PaymentDateRequired : DateError(EnteredDate);
            if (PaymentByDateErrorMessage != null)
            {
                return false;
            }
            Model.IsPayByAmount = false;
            Model.NewPaidTo = EnteredDate.Value.Date;
            Model.Amount = Amount;
            return true;
        }
    }
}
