/*
 * Prepare stores the caller's flag, then Initialize fetches the fund's rebate details. Every flag
 * and display property is computed from Details on read, so one blanket property-changed notice
 * after loading refreshes them all. The two update commands each start a new declaration from the
 * loaded details plus the current card or tier.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration
{
    /// <summary>
    /// The member's rebate as the fund holds it: a registered member sees the name, card and tier
    /// (and may change the card or tier where the fund allows it online); one not registered may
    /// apply, or is asked to contact the fund. Handed true, it says an update was saved.
    /// </summary>
    public class RebateDeclarationDetailsViewModel : BaseViewModel<bool>
    {
        private RebateDeclarationDetails _details;
        private bool _showUpdateSuccessMessage;

        public RebateDeclarationDetailsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuRebateDeclaration;
        }

        public RebateDeclarationDetails Details { get => _details; set => SetProperty(ref _details, value); }

        /// <summary>
        /// The == true comparison makes a null Details count as not registered, which also guards
        /// the Details access in CanUpdateRebateDetails.
        /// </summary>
        public bool IsRebateRegistered => Details?.IsRegistered == true;
        public bool CanUpdateRebateDetails => IsRebateRegistered && Details.CanUpdateOnline;
        /// <summary>
        /// For loaded details that are not registered, exactly one of these two flags is true,
        /// chosen by CanUpdateOnline. While Details is null, the register, contact and update flags
        /// are all false.
        /// </summary>
        public bool ShowRegisterForRebate => Details != null && !Details.IsRegistered && Details.CanUpdateOnline;
        public bool ShowContactUs => Details != null && !Details.IsRegistered && !Details.CanUpdateOnline;

        public RebateDeclarationPerson RebatePerson => Details?.PolicyHolder;
        public RebateMedicareDetails MedicareDetails => Details?.MedicareDetails;
        /// <summary>
        /// Null while Details is null, or when no tier carries the held TierId.
        /// </summary>
        public RebateTier CurrentIncomeTier => Details?.IncomeDetails.Tiers.FirstOrDefault(tier => tier.TierId == Details.TierId);

        public TextContent RebateDeclarationIncomeDetailsContent { get; } = new TextContent { Text = Resources.RebateIncomeDetailsHtml };

        public bool ShowUpdateSuccessMessage { get => _showUpdateSuccessMessage; set => SetProperty(ref _showUpdateSuccessMessage, value); }
        public string UpdatedSuccessText => Resources.RebateUpdatedText;

        public IMvxAsyncCommand RegisterCommand => new MvxAsyncCommand(() => NavigationService.Navigate<RebateDeclarationIntroViewModel>());

        public IMvxAsyncCommand UpdateMedicareDetailsCommand => new MvxAsyncCommand(() =>
            NavigationService.Navigate<RebateUpdateMedicareViewModel, Models.RebateDeclaration>(new Models.RebateDeclaration { Details = Details, MedicareDetails = Details.MedicareDetails }));

        public IMvxAsyncCommand UpdateIncomeTierCommand => new MvxAsyncCommand(() =>
            NavigationService.Navigate<RebateUpdateIncomeViewModel, Models.RebateDeclaration>(new Models.RebateDeclaration { Details = Details, TierId = Details.TierId }));

        public override void Prepare(bool parameter)
        {
            ShowUpdateSuccessMessage = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () => Details = await DataService.GetRebateDeclarationDetails(default));
            // An empty property name notifies every property. This is needed because the flags and
            // display properties above have no setters of their own.
            RaisePropertyChanged(string.Empty);
        }
    }
}
