using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership
{
    /// <summary>The search of the cover page: the text typed, and the services of the cover offered as hints.</summary>
    public class CoverSearchViewModel : BaseViewModel
    {
        private string _searchText;
        private List<string> _hints = new List<string>();

        public CoverSearchViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Title = Resources.CoverSearchTitle;
        }

        public string SearchText { get => _searchText; set => SetProperty(ref _searchText, value); }

        /// <summary>The names of the hospital categories and extras services of the member's cover.</summary>
        public List<string> Hints { get => _hints; set => SetProperty(ref _hints, value); }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () =>
            {
                var cover = await DataService.GetCover(default);
                var hospital = cover.Hospital;
                Hints = (hospital == null ? Enumerable.Empty<ClinicalCategory>() : hospital.IncludedCategories.Concat(hospital.RestrictedCategories).Concat(hospital.ExcludedCategories))
                    .Select(category => category.Name)
                    .Concat(cover.Extras?.IncludedExtrasOptions.Select(option => option.Name) ?? Enumerable.Empty<string>())
                    .Distinct().OrderBy(name => name).ToList();
            });
        }

        /// <summary>What to search the cover for; null for blank text.</summary>
        public CoverSearchResult GetSearchResult(string searchText) =>
            string.IsNullOrWhiteSpace(searchText) ? null : new CoverSearchResult { Keyword = searchText.Trim() };
    }
}
