/*
 * Lets a member choose how service and cover messages reach them, electronically or by post, on a
 * page under MenuLayout. OnParametersSet rebuilds the radio options from which contact details the
 * view model has, and BuildRenderTree binds the chosen option to CommsPrefs.MshipEmail. The update
 * button in BaseContentPage calls the inherited UpdateClicked, and a warning alert links to
 * contact details when email, mobile or address is missing.
 */
using Blazored.Modal;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using MobileHealthFund.Web.Services;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using FusionCore = Fusion.MobileHealthFund.Core;

namespace MobileHealthFund.Web.Pages.Membership
{
    [Microsoft.AspNetCore.Components.Route("/Membership/updateservicecovercommsprefs")]
    [Microsoft.AspNetCore.Components.Layout(typeof(Shared.MenuLayout))]
    public class UpdateCommsPrefsServiceAndCoverPage : AbstractUpdateCommsPrefs<FusionCore.ViewModels.Membership.UpdateServiceCoverCommsPrefs>
    {
        /// <summary>
        /// Keys are the labels shown and values are what the radio group writes to MshipEmail; it
        /// is assigned in OnParametersSet, which runs before each render that follows a parameter
        /// change.
        /// </summary>
        public Dictionary<string, bool> RadioOptions { get; set; } = default!;

        protected override void OnParametersSet()
        {
            base.OnParametersSet();

            // With neither email nor mobile on record, Post mapped to false is the only choice;
            // having either one adds the combined Email & SMS option mapped to true.
            if (!ViewModel.HasEmail && !ViewModel.HasMobile)
            {
                RadioOptions = new Dictionary<string, bool> {
                    { FusionCore.Resources.Post, false }
                };
            }
            else
            {
                RadioOptions = new Dictionary<string, bool> {
                    { FusionCore.Resources.Email + " & " +  FusionCore.Resources.SMS, true },
                    { FusionCore.Resources.Post, false }
                };
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BaseContentPage>(0);
            builder.AddAttribute(1, "AddTopMargin", true);
            builder.AddAttribute(2, "ViewModel", ViewModel);
            builder.AddAttribute(3, "UpdateFunction", new Func<Task>(UpdateClicked));
            builder.AddAttribute(4, "NextBtnText", FusionCore.Resources.Update);
            builder.AddAttribute(5, "ContentPaddingDisabled", false);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                // While the view model is busy, the fragment returns before writing anything, so
                // the page frame renders with an empty body.
                if (ViewModel.IsBusy)
                {
                    return;
                }

                content.OpenElement(7, "p");
                content.AddAttribute(8, "class", "font-headline");
                content.AddContent(9, FusionCore.Resources.MembershipCommsPrefsEditServiceCoverQuestion);
                content.CloseElement();

                // The alert appears when any one of the three contact details is missing, a wider
                // test than the one that drops the electronic option, which needs both email and
                // mobile missing.
                if (!ViewModel.HasEmail || !ViewModel.HasMobile || !ViewModel.HasAddress)
                {
                    content.OpenElement(10, "div");
                    content.AddAttribute(11, "id", "alert-container-div");
                    content.OpenComponent<Shared.Alert>(12);
                    content.AddAttribute(13, "HasIcon", false);
                    content.AddAttribute(14, "Text", GetContactMethodsAlert());
                    content.AddAttribute(15, "LinkCommand", new Action(async () => await NavigateContactDetails()));
                    content.AddAttribute(16, "LinkLabel", FusionCore.Resources.ContactDetails);
                    content.AddAttribute(17, "Style", AlertStyle.Warning);
                    content.CloseComponent();
                    content.CloseElement();
                }

                content.OpenComponent<RadioGroup<bool>>(18);
                content.AddAttribute(19, "Name", "ServiceContactMethod");
                content.AddAttribute(20, "Options", RadioOptions);
                content.AddAttribute(21, "Value", ViewModel.CommsPrefs.MshipEmail);
                content.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<bool>(this, value =>
                {
                    ViewModel.CommsPrefs.MshipEmail = value;
                }));
                // ValueExpression completes the Value and ValueChanged trio, telling the input
                // which model field it edits.
                content.AddAttribute(23, "ValueExpression", (Expression<Func<bool>>)(() => ViewModel.CommsPrefs.MshipEmail));
                content.CloseComponent();

                // Choosing Post, which is false, shows the note, and because ValueChanged goes
                // through an EventCallback created on this component, the component re-renders
                // after each change so the note follows the selection.
                if (!ViewModel.CommsPrefs.MshipEmail)
                {
                    content.OpenElement(24, "p");
                    content.AddAttribute(25, "class", "font-caption-1");
                    content.AddContent(26, FusionCore.Resources.MembershipCommsPrefsEditServiceCoverNote);
                    content.CloseElement();
                }
            }));
            builder.CloseComponent();
        }
    }
}
