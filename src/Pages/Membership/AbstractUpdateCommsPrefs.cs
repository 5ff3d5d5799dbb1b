/*
 * Provides shared behaviour for pages that edit communication preferences, for any view model
 * derived from UpdateCommsPrefsViewModel. Button handlers forward to the view model's update and
 * contact-details commands. GetContactMethodsAlert turns the member's missing email, mobile and
 * address flags into one localized warning sentence.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using MobileHealthFund.Web.Components;

namespace MobileHealthFund.Web.Pages.Membership;

public abstract class AbstractUpdateCommsPrefs<TViewModel> : ViewModelComponent<TViewModel>
    where TViewModel : UpdateCommsPrefsViewModel
{
    protected async Task UpdateClicked()
    {
        await ViewModel.UpdateCommand.ExecuteAsync(null);
    }

    protected async Task NavigateContactDetails()
    {
        await ViewModel.NavigateContactDetailsCommand.ExecuteAsync(null);
    }

    /// <summary>
    /// Checks the three flags in a fixed order: email, mobile, address. The names in the message
    /// therefore always appear in that order, whichever ones are missing.
    /// </summary>
    protected string GetContactMethodsAlert()
    {
        var missingMethods = new List<string>();

        if (!ViewModel.HasEmail)
        {
            missingMethods.Add(Resources.Email);
        }
        if (!ViewModel.HasMobile)
        {
            missingMethods.Add(Resources.MobilePhone);
        }
        if (!ViewModel.HasAddress)
        {
            missingMethods.Add(Resources.Address);
        }

        var formattedString = FormatSelectedOptions(missingMethods);

        // If nothing is missing, Count is 0, so the multiple-method message is formatted with an
        // empty string.
        if (missingMethods.Count == 1)
        {
            return string.Format(Resources.MembershipCommsPrefsEditSingleContactMethodAlertMessage, formattedString);
        }
        else
        {
            return string.Format(Resources.MembershipCommsPrefsEditMultipleContactMethodAlertMessage, formattedString);
        }
    }

    /// <summary>
    /// Turns the list into prose. For example, [Email, Mobile, Address] becomes "Email, Mobile and
    /// Address" using Resources.And, and two items get no comma.
    /// </summary>
    private static string FormatSelectedOptions(List<string> options) =>
        options.Count switch
        {
            0 => string.Empty,
            1 => options[0],
            _ => string.Join(", ", options.Take(options.Count - 1)) + " " + Resources.And + " " + options.Last()
        };
}
