/*
 * Renders the membership card request page: a BaseContentPage wraps a checkbox for each person in
 * the view model, and its Next button runs the view model's NextCommand. Each checkbox writes
 * straight back to that person's RequestCard flag, so NextCommand finds the user's choices on
 * ViewModel.People without a separate save step.
 */
using System;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Helpers;

namespace MobileHealthFund.Web.Pages.Membership
{
    [Route("/Membership/requestcard")]
    public class RequestCardPage : ViewModelComponent<RequestCardViewModel>
    {
        [Inject] public PersonIconHelper PersonIconHelper { get; set; }

        [Parameter] public bool IsEdit { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "ViewModel", ViewModel);
            // The base page awaits this delegate when Next is pressed, and the delegate simply
            // forwards to NextCommand.
            builder.AddAttribute(2, "UpdateFunction", new Func<Task>(NextClicked));
            builder.AddAttribute(3, "HideBackBtn", true);
            builder.AddAttribute(4, "NextBtnText", Resources.Next);
            builder.AddAttribute(5, "ContentPaddingDisabled", false);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildPeopleList);
            builder.CloseComponent();
        }

        private void BuildPeopleList(RenderTreeBuilder builder)
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "request-card__container");
            // When People is null the container div is still emitted, just empty, so the page
            // renders with no rows instead of throwing.
            if (ViewModel.People != null)
            {
                foreach (var person in ViewModel.People)
                {
                    // A private person with PersonId 0 gets "Private Members", and a non-private
                    // person with PersonId 5 gets "Member".
                    var title = (person.IsPrivate ? "Private " : "") + (person.PersonId == 0 ? "Members" : "Member");
                    var icon = AssetHelper.GetSvgImg(PersonIconHelper.GetIcon(person, null), title, null, null, null);

                    builder.OpenComponent<CheckBoxField>(10);
                    builder.AddAttribute(11, "Label", person.FullName);
                    builder.AddAttribute(12, "SvgImg", icon);
                    builder.AddAttribute(13, "IsChecked", person.RequestCard);
                    // The lambda captures this iteration's person, so each checkbox updates only
                    // its own row, and passing this as receiver re-renders the page after the
                    // change.
                    builder.AddAttribute(14, "IsCheckedChanged",
                        EventCallback.Factory.Create<bool>(this, value => person.RequestCard = value));
                    builder.CloseComponent();
                }
            }
            builder.CloseElement();
        }

        private void EditAddressClicked()
        {
            IsEdit = true;
        }

        private async Task NextClicked()
        {
            await ViewModel.NextCommand.ExecuteAsync();
        }
    }
}
