using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>
    /// The fund's help topics. The claims page opens it with a flag (true) when the member has no
    /// claims yet; help shows the same either way.
    /// </summary>
    public class HelpViewModel : BaseViewModel<bool>
    {
        private List<HelpItem> _helpItems = new List<HelpItem>();

        public HelpViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.MenuHelpAndFaqs;
        }

        public List<HelpItem> HelpItems { get => _helpItems; set => SetProperty(ref _helpItems, value); }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () => HelpItems = await DataService.GetHelpItems(default));
        }
    }
}
