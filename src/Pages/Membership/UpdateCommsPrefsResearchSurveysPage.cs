/*
 * Renders a page where a member accepts or declines research surveys, bound through a two-option
 * radio group to the single boolean ViewModel.CommsPrefs.Research. Like the promotions page, it
 * passes the inherited UpdateClicked to BaseContentPage as the save action and emits no body while
 * the view model is busy. It also shows a contact-details warning when email, mobile or address is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using MobileHealthFund.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fusion.MobileHealthFund.Core.Models;
using MobileHealthFund.Web.Shared;
using Alert = MobileHealthFund.Web.Shared.Alert;

namespace MobileHealthFund.Web.Pages.Membership;

[Route("/Membership/updateresearchsurveycommsprefs")]
[Layout(typeof(MenuLayout))]
public class UpdateCommsPrefsResearchSurveysPage : AbstractUpdateCommsPrefs<UpdateResearchSurveyCommsPrefs>
{
    /// <summary>
    /// Maps each displayed label to the boolean it sets. The keys are resource strings, so if both
    /// resources resolved to the same text, the collection initializer's Add would throw when the
    /// page is constructed.
    /// </summary>
    public Dictionary<string, bool> RadioOptions { get; set; } = new()
    {
        { Resources.MembershipCommsPrefsEditResearchSurveyAccept, true },
        { Resources.MembershipCommsPrefsEditResearchSurveyDecline, false }
    };

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<BaseContentPage>(0);
        __builder.AddAttribute(1, "AddTopMargin", true);
        __builder.AddAttribute(2, "ViewModel", ViewModel);
        __builder.AddAttribute(3, "UpdateFunction", (Func<Task>)(() => base.UpdateClicked()));
        __builder.AddAttribute(4, "NextBtnText", Resources.Update);
        __builder.AddAttribute(5, "ContentPaddingDisabled", false);
        __builder.AddAttribute(6, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder2)
        {
            // While IsBusy is true the delegate emits nothing, so the question, the alert and the
            // radio group all appear together once loading or saving finishes.
            if (!ViewModel.IsBusy)
            {
                __builder2.OpenElement(7, "p");
                __builder2.AddAttribute(8, "class", "font-headline");
                __builder2.AddContent(9, Resources.MembershipCommsPrefsEditResearchSurveyQuestion);
                __builder2.CloseElement();
                // The alert uses the same test as the promotions page. Here, however, no control
                // is disabled by missing details, and the radio group stays usable.
                if (!(ViewModel.HasEmail && ViewModel.HasMobile && ViewModel.HasAddress))
                {
                    __builder2.OpenElement(10, "div");
                    __builder2.AddAttribute(11, "id", "alert-container-div");
                    __builder2.OpenComponent<Alert>(12);
                    __builder2.AddAttribute(13, "HasIcon", false);
                    __builder2.AddAttribute(14, "Text", GetContactMethodsAlert());
                    __builder2.AddAttribute(15, "LinkCommand", (Action)async delegate
                    {
                        await NavigateContactDetails();
                    });
                    __builder2.AddAttribute(16, "LinkLabel", "Contact Details");
                    __builder2.AddAttribute(17, "Style", AlertStyle.Warning);
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }
                __builder2.OpenComponent<RadioGroup<bool>>(18);
                __builder2.AddAttribute(19, "Name", "ResearchParticipationAnswer");
                __builder2.AddAttribute(20, "Options", RadioOptions);
                // Value is read from CommsPrefs on each render, so the radio group preselects
                // whichever of the two RadioOptions entries matches the stored Research flag.
                __builder2.AddAttribute(21, "Value", ViewModel.CommsPrefs.Research);
                __builder2.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<bool>(this, __value => ViewModel.CommsPrefs.Research = __value));
                // ValueExpression identifies the bound Research field for Blazor's form-component
                // machinery. It should point at the same property that Value and ValueChanged use.
                __builder2.AddAttribute(23, "ValueExpression", (Expression<Func<bool>>)(() => ViewModel.CommsPrefs.Research));
                __builder2.CloseComponent();
            }
        });
        __builder.CloseComponent();
    }
}
