/*
 * Renders one selectable cover card for either a hospital product group or an extras product,
 * depending on IsHospital. OnInitializedAsync runs first and derives the card's display state from
 * the parameters: counts, the "n of max" progress figures, the chosen excess option and the cost
 * text. BuildRenderTree then reads that state to draw the header, progress bar, excess dropdown
 * (hospital only), cost, choose button, category accordions and product link. The dropdown's
 * ValueChanged handler rewrites the excess and cost state and can update the view model's pending
 * hospital code. Clicked reports the chosen product code back to the parent through
 * CoverSelectedFunction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.ChangeCover;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Models;

namespace MobileHealthFund.Web.Components;

public class CoverCard : ComponentBase
{
    /// <summary>
    /// Added as a valueless attribute to every element this class emits, including the raw markup
    /// strings, so component-scoped CSS selectors keyed on it match these hand-built elements.
    /// </summary>
    private const string ScopeId = "b-24bw5solm1";
    /// <summary>
    /// Raw markup appended after each list entry in CategoryList and ExtrasList; it carries the
    /// scope attribute inline because AddMarkupContent bypasses AddAttribute.
    /// </summary>
    private const string Divider = "<div class=\"divider\" " + ScopeId + "></div>";

    /// <summary>
    /// Not a parameter: OnInitializedAsync fills it from HospitalProductGroup.Products, and only on
    /// the hospital path, so for extras cards it stays null.
    /// </summary>
    public IList<HospitalProduct> HospitalProducts { get; set; }

    [Parameter] public HospitalProductGroup HospitalProductGroup { get; set; }

    [Parameter] public ExtrasProduct ExtrasProduct { get; set; }

    [Parameter] public bool ShowCategoryDescription { get; set; }

    [Parameter] public Func<(string Id, string SelectedValue), Task> CoverSelectedFunction { get; set; }

    [Parameter] public Func<Task> CoverToggleFunction { get; set; }

    [Parameter] public bool IsSelected { get; set; }
    [Parameter] public string CoverId { get; set; }

    [Parameter] public bool IsHospital { get; set; } = true;

    [Parameter] public bool IsIncludeExpanded { get; set; }

    [Parameter] public bool ShowExcluded { get; set; } = true;

    [Parameter] public bool ShowRestricted { get; set; } = true;

    /// <summary>
    /// These lists are copied from the product group or extras product during initialization and
    /// are what the accordion content fragments enumerate.
    /// </summary>
    IList<ClinicalCategory> IncludedClinicalCategories { get; set; }
    IList<ClinicalCategory> RestrictedClinicalCategories { get; set; }
    IList<ClinicalCategory> ExcludedClinicalCategories { get; set; }
    IList<ExtrasOptions> ExtrasOptions { get; set; }
    [Inject]
    public AssetHelper AssetHelper { get; set; }
    [Parameter]
    public ICoverCard ViewModel { get; set; }

    [Parameter]
    public string ExtraCoverIncludeCategoriesDivHeight { get; set; }
    [Parameter]
    public string HospitalCoverIncludeCategoriesDivHeight { get; set; }
    [Parameter]
    public string HospitalCoverExcludeCategoriesDivHeight { get; set; }
    [Parameter]
    public string HospitalCoverRestrictedCategoriesDivHeight { get; set; }
    [Parameter]
    public string SelectedHospitalCode { get; set; }

    /// <summary>
    /// The excess string currently shown in the dropdown; Clicked and ValueChanged use it to find
    /// the matching product's HospitalCode.
    /// </summary>
    private string ExcessOption { get; set; }
    private string CostDescription { get; set; }
    private string MaxServices { get; set; }
    /// <summary>
    /// Kept as strings because they feed both the progress element's value and max attributes and
    /// the "n of max" caption.
    /// </summary>
    private string NumberOfInclude { get; set; }
    private int IncludeCount { get; set; }
    private int ExcludeCount { get; set; }
    private int RestrictCount { get; set; }
    private bool IsCurrent { get; set; }

    /// <summary>
    /// Rebuilt on every access: one item per hospital product named by its ExcessString, or an
    /// empty list for extras, where the dropdown is not rendered.
    /// </summary>
    List<ISelectableItem> SelectableItems
    {
        get
        {
            return IsHospital ? HospitalProducts.Select(i => new SelectableItem { Name = i.ExcessString }).ToList<ISelectableItem>() : new List<ISelectableItem> ();
        }
    }

    private bool ShowIncluded = true;

    private Guid _id = Guid.NewGuid();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", "cover-card-id");
        // The selected state switches the card's highlight class; the button further down switches
        // its title and style on the same flag.
        builder.AddAttribute(2, "class", $"page__grid content-card top_container {(IsSelected ? "highLightSelected" : "dehighLightSelected")} ");
        builder.AddAttribute(3, ScopeId);

        builder.OpenElement(4, "div");
        // The "your current cover" caption is always rendered, and only its class changes with
        // IsCurrent.
        builder.AddAttribute(5, "class", (IsCurrent ? "yourCurrentCover" : "yourCurrentCoverPlaceHoder") + " font-caption-2");
        builder.AddAttribute(6, ScopeId);
        builder.AddContent(7, Resources.YourCurrentCover);
        builder.CloseElement();

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "title-description-div white_space_normal");
        builder.AddAttribute(10, ScopeId);
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "font-body-semibold");
        builder.AddAttribute(13, ScopeId);
        builder.AddContent(14, IsHospital ? HospitalProductGroup.GroupName : ExtrasProduct.Name);
        builder.CloseElement();
        builder.AddMarkupContent(15, "\n\n    ");
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "font-body description-div");
        builder.AddAttribute(18, ScopeId);
        builder.AddContent(19, IsHospital ? HospitalProductGroup.Description : ExtrasProduct.Description);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(20, "\n\n    ");

        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "top_card_div white_space_normal");
        builder.AddAttribute(23, ScopeId);

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "top_padding_20 progress-container");
        builder.AddAttribute(26, ScopeId);
        builder.OpenElement(27, "progress");
        builder.AddAttribute(28, "id", "file");
        // Example: with 10 included and 3 restricted hospital categories and a maximum of 30,
        // value is "13", max is "30" and the caption below reads "13 of 30 services covered".
        builder.AddAttribute(29, "value", NumberOfInclude);
        builder.AddAttribute(30, "max", MaxServices);
        builder.AddAttribute(31, ScopeId);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(32, "\n\n        ");

        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "font-caption-1");
        builder.AddAttribute(35, ScopeId);
        builder.AddContent(36, $"{NumberOfInclude} of {MaxServices}");
        builder.AddMarkupContent(37, " services covered\n        ");
        builder.CloseElement();

        if (IsHospital)
        {
            builder.OpenComponent<TextField>(38);
            builder.AddAttribute(39, "Label", "Excess option");
            builder.AddAttribute(40, "Value", ExcessOption);
            builder.AddAttribute(41, "SelectableItems", SelectableItems);
            builder.AddAttribute(42, "EntryIconType", EntryIconType.Dropdown);
            builder.AddAttribute(43, "UseGlobal04ForBottomLine", true);
            // Creating the callback with this as receiver makes Blazor re-render this card after
            // ValueChanged runs, so the new excess and cost appear.
            builder.AddAttribute(44, "ValueChanged", EventCallback.Factory.Create<string>(this, ValueChanged));
            builder.CloseComponent();
        }

        builder.OpenComponent<LabelAndValue>(45);
        builder.AddAttribute(46, "Label", "Cost");
        builder.AddAttribute(47, "Value", CostDescription);
        builder.AddAttribute(48, "BorderTop", false);
        builder.AddAttribute(49, "UseVerticalPosition", true);
        builder.CloseComponent();
        builder.AddMarkupContent(50, "\n\n        ");

        builder.OpenElement(51, "div");
        builder.AddAttribute(52, "class", "top_padding_20");
        builder.AddAttribute(53, ScopeId);
        builder.OpenComponent<Button>(54);
        builder.AddAttribute(55, "Title", IsSelected ? "Selected cover" : "Choose");
        builder.AddAttribute(56, "Style", IsSelected ? ButtonStyle.Primary : ButtonStyle.Secondary);
        // The button invokes Clicked, which resolves the product code and hands it to the parent.
        builder.AddAttribute(57, "Function", (Func<Task>)Clicked);
        builder.AddAttribute(58, "WidthAuto", false);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(60, $"\n\n    <div class=\"font-caption-1\" id=\"cover_cell_description_style\" {ScopeId}></div>\n\n    <div class=\"divider3\" {ScopeId}></div>\n\n    ");

        builder.OpenElement(61, "div");
        builder.AddAttribute(62, "class", "tab-content-layout");
        builder.AddAttribute(63, ScopeId);
        if (ShowIncluded)
        {
            // Each accordion sits in its own region because AddAccordion reuses sequence numbers 0
            // to 10 every time; without regions the three calls would collide in one sequence
            // space and break diffing.
            builder.OpenRegion(64);
            // Expansion state is read from the shared view model, not from this component's
            // IsIncludeExpanded parameter; hospital cards list clinical categories and extras
            // cards list extras options.
            AddAccordion(builder, Resources.Included, "display_covered", IncludeCount, ViewModel.IsIncludeExpanded,
                IsHospital ? CategoryList(HospitalCoverIncludeCategoriesDivHeight, IncludedClinicalCategories) : ExtrasList());
            builder.CloseRegion();
        }
        // For extras cards initialization forces ShowRestricted and ShowExcluded to false, so only
        // the Included accordion appears.
        if (ShowRestricted)
        {
            builder.OpenRegion(65);
            AddAccordion(builder, Resources.Restricted, "display_restricted", RestrictCount, ViewModel.IsRestrictedExpanded,
                CategoryList(HospitalCoverRestrictedCategoriesDivHeight, RestrictedClinicalCategories));
            builder.CloseRegion();
        }
        if (ShowExcluded)
        {
            builder.OpenRegion(66);
            AddAccordion(builder, Resources.Excluded, "display_excluded", ExcludeCount, ViewModel.IsExcludedExpanded,
                CategoryList(HospitalCoverExcludeCategoriesDivHeight, ExcludedClinicalCategories));
            builder.CloseRegion();
        }
        builder.CloseElement();

        builder.AddMarkupContent(67, $"\n    <div class=\"divider3\" {ScopeId}></div>\n\n    ");

        builder.OpenElement(68, "div");
        builder.AddAttribute(69, "class", "productInfo_container");
        builder.AddAttribute(70, ScopeId);
        builder.OpenElement(71, "a");
        builder.AddAttribute(72, "target", "_blank");
        builder.AddAttribute(73, "class", "bottom-link-button");
        // The link points at the product's Webpage and opens in a new tab.
        builder.AddAttribute(74, "href", IsHospital ? HospitalProductGroup.Webpage : ExtrasProduct.Webpage);
        builder.AddAttribute(75, ScopeId);
        builder.OpenComponent<SvgImage>(76);
        builder.AddAttribute(77, "Id", "ui_download_pdf");
        builder.AddAttribute(78, "Height", (int?)20);
        builder.AddAttribute(79, "Width", (int?)20);
        builder.CloseComponent();
        builder.AddMarkupContent(80, "\n            ");
        builder.OpenElement(81, "span");
        builder.AddAttribute(82, "class", "font-subheadline link-text");
        builder.AddAttribute(83, ScopeId);
        builder.AddContent(84, Resources.ProductInformatioNPDF);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Emits one Accordion component with a count badge and the given icon and content; it passes
    /// the view model through and forwards toggles to the parent's CoverToggleFunction.
    /// </summary>
    private void AddAccordion(RenderTreeBuilder builder, string title, string iconId, int count, bool isExpanded, RenderFragment content)
    {
        builder.OpenComponent<Accordion>(0);
        builder.AddAttribute(1, "Title", title);
        builder.AddAttribute(2, "IconLeft", AssetHelper.GetSvgImg(iconId, null, null, null, null));
        builder.AddAttribute(3, "Theme", AccordionTheme.None);
        builder.AddAttribute(4, "ShowCount", true);
        builder.AddAttribute(5, "Count", count);
        builder.AddAttribute(6, "IsExpanded", isExpanded);
        builder.AddAttribute(7, "DisableTopAndBottomPadding", true);
        builder.AddAttribute(8, "ViewModel", ViewModel);
        builder.AddAttribute(9, "OnToggleAction", (Action)(() => CoverToggleFunction()));
        builder.AddAttribute(10, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// Returns a deferred fragment: the categories are enumerated only when the accordion renders
    /// its child content, and the wrapper height comes from the caller's parameter string.
    /// </summary>
    private RenderFragment CategoryList(string height, IEnumerable<ClinicalCategory> categories) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "height: " + height);
        builder.AddAttribute(2, ScopeId);
        // Reusing the same sequence numbers on each iteration is allowed; every category name is
        // followed by the divider markup, including the last one.
        foreach (var category in categories)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "font-subheadline categoryDiv");
            builder.AddAttribute(5, ScopeId);
            builder.AddContent(6, category.Name);
            builder.CloseElement();
            builder.AddMarkupContent(7, Divider);
        }
        builder.CloseElement();
    };

    /// <summary>
    /// Works like CategoryList but reads the ExtrasOptions set during initialization. With
    /// ShowCategoryDescription on, each option gets a different class and a markdown description
    /// below its name.
    /// </summary>
    private RenderFragment ExtrasList() => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "ExtraCoverIncludeCategoriesDiv");
        builder.AddAttribute(2, "style", "height: " + ExtraCoverIncludeCategoriesDivHeight);
        builder.AddAttribute(3, ScopeId);
        foreach (var option in ExtrasOptions)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "font-subheadline " + (ShowCategoryDescription ? "categoryDiv-show-description" : "categoryDiv"));
            builder.AddAttribute(6, ScopeId);
            builder.AddContent(7, option.Name);
            builder.CloseElement();
            if (ShowCategoryDescription)
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "font-caption-1 categoryDiv-description");
                builder.AddAttribute(10, ScopeId);
                builder.OpenComponent<MarkdownLabel>(11);
                builder.AddAttribute(12, "Markdown", option.Description);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.AddMarkupContent(13, Divider);
        }
        builder.CloseElement();
    };

    /// <summary>
    /// Runs once per component instance, and the derived fields are not recomputed when parameters
    /// later change. The hospital path relies on HospitalProductGroup being set, and the extras
    /// path relies on ExtrasProduct being set.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (IsHospital)
        {
            MaxServices = HospitalProductGroup.MaxServices.ToString();
            IncludeCount = HospitalProductGroup.IncludedCategories.Count();
            ExcludeCount = HospitalProductGroup.ExcludedCategories.Count();
            RestrictCount = HospitalProductGroup.RestrictedCategories.Count();
            // Restricted categories count toward covered services alongside included ones, while
            // excluded ones do not.
            NumberOfInclude = (IncludeCount + RestrictCount).ToString();
            HospitalProducts = HospitalProductGroup.Products;
            // Chooses the product whose excess is shown first. A product matching
            // SelectedHospitalCode wins, otherwise the product marked current, otherwise the first
            // one. First() throws if the group has no products.
            var hospitalProduct = HospitalProducts.First();
            if (SelectedHospitalCode != null && HospitalProducts.Any(hp => hp.HospitalCode == SelectedHospitalCode))
            {
                hospitalProduct = HospitalProducts.Where(hp => hp.HospitalCode == SelectedHospitalCode).First();
            }
            else if (HospitalProducts.Any(p => p.IsCurrent))
            {
                hospitalProduct = HospitalProducts.Where(p => p.IsCurrent).First();
            }
            
            ExcessOption = hospitalProduct.ExcessString;
            // The cost reads as "$" plus NetAmount plus the lowercased description of the
            // frequency.
            CostDescription = $"${hospitalProduct.NetAmount} {hospitalProduct.Frequency.GetDescription().ToLower()}";
            IncludedClinicalCategories = HospitalProductGroup.IncludedCategories;
            ExcludedClinicalCategories = HospitalProductGroup.ExcludedCategories;
            RestrictedClinicalCategories = HospitalProductGroup.RestrictedCategories;
            // The card counts as current if any product in the group is current, even when a
            // different excess was picked above.
            IsCurrent = HospitalProductGroup.Products.Any(p => p.IsCurrent);
        }
        else
        {
            MaxServices = ExtrasProduct.MaxServices.ToString();
            NumberOfInclude = ExtrasProduct.IncludedExtrasOptions.Count().ToString();
            IncludeCount = ExtrasProduct.IncludedExtrasOptions.Count();
            CostDescription = $"${ExtrasProduct.NetAmount} {ExtrasProduct.Frequency.GetDescription().ToLower()}";
            ExtrasOptions = ExtrasProduct.IncludedExtrasOptions;
            ShowRestricted = false;
            ShowExcluded = false;
            IsCurrent = ExtrasProduct.IsCurrent;
        }

        // All work is synchronous; awaiting a completed task only satisfies the async signature.
        await Task.CompletedTask;
    }

    /// <summary>
    /// Handles a dropdown selection. Because names come from the same products' ExcessString
    /// values, a match exists; if several products share a name, the first one is used.
    /// </summary>
    private void ValueChanged(string name)
    {
        ExcessOption = name;
        var selectedItem = HospitalProducts.Where(h => h.ExcessString == name).First();
        // This rebuilds the cost from the matched product using the frequency value itself after
        // "per", not the lowercased description used at initialization.
        CostDescription = $"${selectedItem.NetAmount} per {selectedItem.Frequency}";
        // The pending hospital code on the shared change-cover helper changes only when this card
        // is the currently selected cover, so changing the excess on another card does not alter
        // the request.
        if (ViewModel.SelectedCoverId == CoverId)
        {
            ViewModel.ChangeCoverRequestHelper.SelectedHospitalCode = HospitalProductGroup.Products.Where(p => p.ExcessString == ExcessOption).First().HospitalCode;
        }
    }

    /// <summary>
    /// Sends this card's CoverId and a product code to the parent: the HospitalCode of the product
    /// whose excess is shown for hospital cards, or the ExtrasCode for extras cards.
    /// </summary>
    private async Task Clicked()
    {
        if (IsHospital)
        {
            await CoverSelectedFunction((CoverId, HospitalProductGroup.Products.Where(p => p.ExcessString == ExcessOption).First().HospitalCode));
        }
        else
        {
            await CoverSelectedFunction((CoverId, ExtrasProduct.ExtrasCode));
        }
    }
}
