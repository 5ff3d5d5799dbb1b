using System.Globalization;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>
    /// Changes how often premiums are paid, showing what each premium would be. The first premium at
    /// the new frequency falls due one period after the last payment.
    /// </summary>
    public class UpdateContributionFrequencyViewModel : BaseViewModel
    {
        private KeyValuePair<string, string> _selectedFrequency;
        private bool _isCalculatedAmountBusy;
        private string _calculatedAmount;
        private Plan _plan;

        public UpdateContributionFrequencyViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.ContributionFrequency;
            UpdateCommand = new MvxAsyncCommand(Update);
        }

        /// <summary>The fund's frequencies: the code the member API knows each by, and its name.</summary>
        public List<KeyValuePair<string, string>> Frequencies { get; } = new List<KeyValuePair<string, string>>
        {
            new("W", Resources.FrequencyWeekly),
            new("F", Resources.FrequencyFortnightly),
            new("M", Resources.FrequencyMonthly),
            new("Q", Resources.FrequencyQuarterly),
            new("H", Resources.FrequencyHalfYearly),
            new("Y", Resources.FrequencyYearly),
        };

        /// <summary>Choosing a frequency works out its premium.</summary>
        public KeyValuePair<string, string> SelectedFrequency
        {
            get => _selectedFrequency;
            set
            {
                if (SetProperty(ref _selectedFrequency, value) && value.Key != null)
                {
                    _ = CalculateAmount(value.Key);
                }
            }
        }

        public bool IsCalculatedAmountBusy { get => _isCalculatedAmountBusy; set => SetProperty(ref _isCalculatedAmountBusy, value); }

        /// <summary>The premium at the chosen frequency, e.g. "395.09".</summary>
        public string CalculatedAmount { get => _calculatedAmount; set => SetProperty(ref _calculatedAmount, value); }

        /// <summary>Saves the chosen frequency with its next due date, and goes back.</summary>
        public IMvxAsyncCommand UpdateCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                _plan = await DataService.GetPlan(default);
                SelectedFrequency = Frequencies.FirstOrDefault(frequency => frequency.Key == _plan?.ContributionFrequency);
            });
        }

        /// <summary>
        /// When the first premium at this frequency falls due: one period after the last payment, or
        /// after today when there was none.
        /// </summary>
        public DateTime NextDueDate(string frequency)
        {
            var from = _plan?.LastPayment?.IsValid() == true ? _plan.LastPayment.Date.Date : DateTime.Today;
            return frequency switch
            {
                "W" => from.AddDays(7),
                "F" => from.AddDays(14),
                "M" => from.AddMonths(1),
                "Q" => from.AddMonths(3),
                "H" => from.AddMonths(6),
                _ => from.AddYears(1),
            };
        }

        private async Task CalculateAmount(string frequency)
        {
            IsCalculatedAmountBusy = true;
            try
            {
                var amount = await DataService.GetContributionAmount(frequency, default);
                if (frequency == SelectedFrequency.Key)
                {
                    CalculatedAmount = amount.ToString("#,##0.00", CultureInfo.InvariantCulture);
                }
            }
            catch (Exception exception)
            {
                ErrorText = GetErrorText(exception);
            }
            finally
            {
                IsCalculatedAmountBusy = false;
            }
        }

        private async Task Update()
        {
            var frequency = SelectedFrequency.Key;
            if (frequency != null && await RunBusy(() => DataService.UpdateContributionFrequency(frequency, NextDueDate(frequency), default)))
            {
                await NavigationService.Close(this);
            }
        }
    }
}
