/*
 * Renders the membership contact-details screen: a title, then one tappable row each for mobile,
 * home and work phone, active email, home address and postal address, all taken from
 * ContactDetailsViewModel. ViewModelComponent supplies ViewModel, and every render rebuilds the
 * rows from its current collections, so the page shows whatever the view model holds at that
 * moment. Each row is a CustomLabel whose Function runs the matching edit command on the exact
 * entry shown. Its icon reflects the view model's edit permission for that kind of detail.
 * Everything is hosted inside BaseContentPage with the back button hidden.
 */
using System.Linq;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Membership
{
    /// <summary>
    /// Reachable at the route below; the base class provides ViewModel, which the render tree reads
    /// on every render.
    /// </summary>
    [Route("/Membership/contactdetails")]
    public class ContactDetailsPage : ViewModelComponent<ContactDetailsViewModel>
    {
        /// <summary>
        /// Reads the localized text from Resources on every get, so the postal fallback row shows
        /// the current resource string; the setter discards any value.
        /// </summary>
        private string SameAsHomeAddress { get => Resources.SameAsHomeAddress; set { } }

        /// <summary>
        /// Builds the UI directly with RenderTreeBuilder. The integer passed first to each call is
        /// a sequence number Blazor uses to match frames between renders, so each should stay tied
        /// to its position in the code; reordering them can make diffing replace elements instead
        /// of updating them.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The whole page sits inside BaseContentPage, which receives the view model and
            // HideBackBtn set to true; the rows below are passed to it as ChildContent.
            __builder.OpenComponent<BaseContentPage>(0);
            __builder.AddAttribute(1, "ViewModel", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.ViewModels.BaseViewModel>(ViewModel));
            __builder.AddAttribute(2, "HideBackBtn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            // This fragment runs each time BaseContentPage renders its content, so every Any/First
            // lookup below is evaluated afresh against the view model's current lists.
            __builder.AddAttribute(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
                __builder2.OpenElement(4, "div");
                __builder2.AddAttribute(5, "class", "content-card__content-title font-subheadline");
                __builder2.AddAttribute(6, "b-t0o7jhls7o");
                __builder2.AddContent(7, Resources.UpdateContactDetailsMessage);
                __builder2.CloseElement();

                // Every row, including email and both addresses, lives inside this check: when
                // PhoneNumbers is null, only the title is shown.
                if (ViewModel.PhoneNumbers != null)
                {
                    // Mobile and MobileSMS share one row, and First returns the earliest match in
                    // list order. For [Home, MobileSMS, Mobile] the row shows the MobileSMS entry
                    // and the Mobile entry is not shown at all. A list with neither type produces
                    // no row.
                    if (ViewModel.PhoneNumbers.Any(p => p.Type == PhoneNumberType.Mobile || p.Type == PhoneNumberType.MobileSMS))
                    {
                        // phone is a local of this render, so the click handler captured below
                        // edits exactly the entry displayed, not whatever happens to be first when
                        // clicked.
                        var phone = ViewModel.PhoneNumbers.First(p => p.Type == PhoneNumberType.Mobile || p.Type == PhoneNumberType.MobileSMS);

                        __builder2.OpenComponent<CustomLabel>(8);
                        __builder2.AddAttribute(9, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Resources.MobilePhone));
                        __builder2.AddAttribute(10, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(phone.NumberOrEmptyIndicator));
                        // Info icon when CanEdit is true, otherwise no icon; the Function is
                        // attached either way, so the icon alone signals editability.
                        __builder2.AddAttribute(11, "EntryIconType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(ViewModel.CanEdit ? Fusion.MobileHealthFund.Core.Models.EntryIconType.Info : Fusion.MobileHealthFund.Core.Models.EntryIconType.NoIcon));
                        __builder2.AddAttribute(12, "Function", (System.Func<Task>)(async () => { await ViewModel.EditPhoneCommand.ExecuteAsync(phone); }));
                        __builder2.CloseComponent();
                    }

                    // Home phone: only the first entry of type Home is shown; any later Home
                    // entries get no row.
                    if (ViewModel.PhoneNumbers.Any(p => p.Type == PhoneNumberType.Home))
                    {
                        var home = ViewModel.PhoneNumbers.First(p => p.Type == PhoneNumberType.Home);

                        __builder2.OpenComponent<CustomLabel>(13);
                        __builder2.AddAttribute(14, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Resources.Home));
                        __builder2.AddAttribute(15, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(home.NumberOrEmptyIndicator));
                        __builder2.AddAttribute(16, "EntryIconType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(ViewModel.CanEdit ? Fusion.MobileHealthFund.Core.Models.EntryIconType.Info : Fusion.MobileHealthFund.Core.Models.EntryIconType.NoIcon));
                        __builder2.AddAttribute(17, "Function", (System.Func<Task>)(async () => { await ViewModel.EditPhoneCommand.ExecuteAsync(home); }));
                        __builder2.CloseComponent();
                    }

                    // Work and WorkSMS are merged the same way as mobile: the first of either type
                    // in list order wins.
                    if (ViewModel.PhoneNumbers.Any(p => p.Type == PhoneNumberType.Work || p.Type == PhoneNumberType.WorkSMS))
                    {
                        var work = ViewModel.PhoneNumbers.First(p => p.Type == PhoneNumberType.Work || p.Type == PhoneNumberType.WorkSMS);

                        __builder2.OpenComponent<CustomLabel>(18);
                        __builder2.AddAttribute(19, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Resources.WorkPhone));
                        __builder2.AddAttribute(20, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(work.NumberOrEmptyIndicator));
                        __builder2.AddAttribute(21, "EntryIconType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(ViewModel.CanEdit ? Fusion.MobileHealthFund.Core.Models.EntryIconType.Info : Fusion.MobileHealthFund.Core.Models.EntryIconType.NoIcon));
                        __builder2.AddAttribute(22, "Function", (System.Func<Task>)(async () => { await ViewModel.EditPhoneCommand.ExecuteAsync(work); }));
                        __builder2.CloseComponent();
                    }

                    // Only the first email with IsActive set is shown; inactive addresses never
                    // produce a row.
                    if (ViewModel.EmailAddresses.Any(p => p.IsActive))
                    {
                        var email = ViewModel.EmailAddresses.First(p => p.IsActive);

                        __builder2.OpenComponent<CustomLabel>(23);
                        __builder2.AddAttribute(24, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Resources.Email));
                        __builder2.AddAttribute(25, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(email.EmailOrEmptyIndicator));
                        __builder2.AddAttribute(26, "EntryIconType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(ViewModel.CanEdit ? Fusion.MobileHealthFund.Core.Models.EntryIconType.Info : Fusion.MobileHealthFund.Core.Models.EntryIconType.NoIcon));
                        // The captured email is passed to EditEmailCommand rather than the phone
                        // command used by the rows above.
                        __builder2.AddAttribute(27, "Function", (System.Func<Task>)(async () => { await ViewModel.EditEmailCommand.ExecuteAsync(email); }));
                        __builder2.CloseComponent();
                    }

                    // The home address row appears only when a home address exists, and uses its
                    // own CanEditHomeAddress flag instead of CanEdit.
                    if (ViewModel.HomeAddress != null)
                    {

                        __builder2.OpenComponent<CustomLabel>(28);
                        __builder2.AddAttribute(29, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Resources.HomeAddress));
                        // FormattedWeb is paired with the IsHtmlMarkUp flag set to true for
                        // CustomLabel; the postal row below uses Formatted and does not set that
                        // flag.
                        __builder2.AddAttribute(30, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.HomeAddress.FormattedWeb));
                        __builder2.AddAttribute(30, "IsHtmlMarkUp", true);
                        __builder2.AddAttribute(31, "EntryIconType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(ViewModel.CanEditHomeAddress ? Fusion.MobileHealthFund.Core.Models.EntryIconType.Info : Fusion.MobileHealthFund.Core.Models.EntryIconType.NoIcon));
                        __builder2.AddAttribute(32, "Function", (System.Func<Task>)(async () => { await ViewModel.EditAddressCommand.ExecuteAsync(ViewModel.HomeAddress); }));
                        __builder2.CloseComponent();
                    }

                    // A postal row is always produced: either the stored postal address, or the
                    // same-as-home text when none exists. Both branches use CanEditPostalAddress.
                    if (ViewModel.PostalAddress != null)
                    {

                        __builder2.OpenComponent<CustomLabel>(33);
                        __builder2.AddAttribute(34, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Resources.PostalAddress));
                        __builder2.AddAttribute(35, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ViewModel.PostalAddress.Formatted));
                        __builder2.AddAttribute(36, "EntryIconType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(ViewModel.CanEditPostalAddress ? Fusion.MobileHealthFund.Core.Models.EntryIconType.Info : Fusion.MobileHealthFund.Core.Models.EntryIconType.NoIcon));
                        // Tapping passes the current PostalAddress to the same EditAddressCommand
                        // used for the home address.
                        __builder2.AddAttribute(37, "Function", (System.Func<Task>)(async () => { await ViewModel.EditAddressCommand.ExecuteAsync(ViewModel.PostalAddress); }));
                        __builder2.CloseComponent();

                    }
                    else
                    {
                        // Fallback row showing the SameAsHomeAddress text. PostalAddress is null
                        // in this branch, and that null is the argument EditAddressCommand
                        // receives when the row is tapped.
                        __builder2.OpenComponent<CustomLabel>(38);
                        __builder2.AddAttribute(39, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Resources.PostalAddress));
                        __builder2.AddAttribute(40, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(SameAsHomeAddress));
                        __builder2.AddAttribute(41, "EntryIconType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Fusion.MobileHealthFund.Core.Models.EntryIconType>(ViewModel.CanEditPostalAddress ? Fusion.MobileHealthFund.Core.Models.EntryIconType.Info : Fusion.MobileHealthFund.Core.Models.EntryIconType.NoIcon));
                        __builder2.AddAttribute(42, "Function", (System.Func<Task>)(async () => { await ViewModel.EditAddressCommand.ExecuteAsync(ViewModel.PostalAddress); }));
                        __builder2.CloseComponent();
                    }

                }
            }));
            // Closes the BaseContentPage opened at the start; every OpenComponent and OpenElement
            // must be matched by its close call for the tree to build.
            __builder.CloseComponent();
        }
    }
}
