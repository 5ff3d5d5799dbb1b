/*
 * Renders the benefits screen inside a BaseContentPage whose header selector lists the
 * membership's covered people. Picking a person in the header runs the view model's member update
 * command with that person's id. The body comes from BuildBenefitsContent, which reads view-model
 * state to show one of four things: a private-person notice, one button per benefit-limit
 * speciality, a member-specific empty state, or a general empty state. All data and actions go
 * through the inherited ViewModel; MenuHelper is used only to pick speciality icons.
 */
using System;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MobileHealthFund.Web.Shared;

namespace MobileHealthFund.Web.Pages.Membership
{
    [Layout(typeof(MenuLayout))]
    [Route("/benefits")]
    public class BenefitsPage : ViewModelComponent<BenefitsViewModel>
    {
        /// <summary>
        /// Added as a bare attribute on every element this page renders, so styles keyed to it
        /// match only this page's markup.
        /// </summary>
        private const string ScopeAttribute = "b-vip1hpowva";

        [Inject] private MenuHelper MenuHelper { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals per call site so Blazor's diffing can match frames
        /// between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", (BaseViewModel)ViewModel);
            builder.AddAttribute(2, "ContentPaddingDisabled", true);
            // Keys are person ids as strings and values are given names; a null Membership or
            // CoveredPeople passes null, and duplicate person ids would make ToDictionary throw.
            builder.AddAttribute(3, "HeaderSelectorItems",
                ViewModel.Membership?.CoveredPeople?.ToDictionary(p => p.PersonId.ToString(), p => p.GivenName));
            // Uses the same string form of PersonId as the dictionary keys so the selected entry
            // can match a key.
            builder.AddAttribute(4, "SelectedHeaderItem", ViewModel.SelectedPerson?.PersonId.ToString());
            builder.AddAttribute(5, "OnHeaderSelected", EventCallback.Factory.Create<int>(this, UpdateSelectedHeaderItem));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildBenefitsContent);
            builder.CloseComponent();
        }

        private void BuildBenefitsContent(RenderTreeBuilder builder)
        {
            // The list branch is taken while busy even if the limits are empty, so a load in
            // progress never falls through to the empty-state components.
            if (ViewModel.IsBusy || !ViewModel.EmptyLimits)
            {
                // A null SelectedPerson counts as not private, so the button list is shown.
                if (ViewModel.SelectedPerson?.IsPrivate ?? false)
                {
                    builder.OpenElement(7, "div");
                    builder.AddAttribute(8, "class", "empty");
                    builder.AddAttribute(9, ScopeAttribute);
                    builder.OpenElement(10, "div");
                    builder.AddAttribute(11, "class", "img-div");
                    builder.AddAttribute(12, ScopeAttribute);
                    builder.OpenComponent<SvgImage>(13);
                    builder.AddAttribute(14, "Id", "content_header_private");
                    builder.AddAttribute(15, "Width", (int?)80);
                    builder.AddAttribute(16, "Height", (int?)80);
                    builder.AddAttribute(17, "ClassName", "horizontal-center");
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.AddMarkupContent(19, "\n                ");
                    builder.OpenElement(20, "div");
                    builder.AddAttribute(21, "class", "private-message");
                    builder.AddAttribute(22, ScopeAttribute);
                    builder.OpenComponent<MarkdownLabel>(23);
                    builder.AddAttribute(24, "Markdown", Fusion.MobileHealthFund.Core.Resources.BenefitLimitsPrivateMessage);
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                    // Returning here skips the speciality list and both empty states.
                    return;
                }

                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "benefits__container");
                builder.AddAttribute(27, ScopeAttribute);
                // Sequence numbers repeat on each pass, which is allowed because every iteration
                // renders from the same call site.
                foreach (var benefitLimitSpeciality in ViewModel.BenefitLimits)
                {
                    builder.OpenElement(28, "div");
                    builder.AddAttribute(29, "class", "benefits__button-container");
                    builder.AddAttribute(30, ScopeAttribute);
                    builder.OpenComponent<ListItemButton>(31);
                    builder.AddAttribute(32, "Label", benefitLimitSpeciality.Name);
                    builder.AddAttribute(33, "Icon", MenuHelper.GetSpecialityIconForCode(benefitLimitSpeciality.Code));
                    // The foreach variable is new on each iteration, so each button's closure runs
                    // the command for its own speciality.
                    builder.AddAttribute(34, "Function", new Func<Task>(async () =>
                    {
                        await ViewModel.ViewSpecialityCommand.ExecuteAsync(benefitLimitSpeciality);
                    }));
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                builder.CloseElement();
                return;
            }

            // A member-specific message wins over the general one, but only when its content
            // exists; otherwise the general check runs.
            if (ViewModel.SelectedMemberNotCovered && ViewModel.MemberNoBenefitsContent != null)
            {
                builder.OpenComponent<EmptyBenefitsComponent>(35);
                builder.AddAttribute(36, "ViewModel", ViewModel.MemberNoBenefitsContent);
                builder.CloseComponent();
                return;
            }

            // When both content objects are null, nothing is rendered in the body.
            if (ViewModel.NoBenefitsContent != null)
            {
                builder.OpenComponent<EmptyBenefitsComponent>(37);
                builder.AddAttribute(38, "ViewModel", ViewModel.NoBenefitsContent);
                builder.CloseComponent();
            }
        }

        private void UpdateSelectedHeaderItem(int personid)
        {
            // Execute is called without waiting for a result, so this handler returns as soon as
            // the command is started.
            this.ViewModel.UpdateMemberOnWebCommand.Execute(personid);
        }
    }
}
