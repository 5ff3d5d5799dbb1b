/*
 * Answers menu questions from the browser's current URL: whether the app is on the home page, and
 * whether a given menu item shows as selected. It also picks a small display icon for a speciality
 * code. Both URL checks parse NavigationManager.Uri afresh on each call and compare its
 * lower-cased absolute path. The icon lookup is a table from trimmed, lower-cased codes to icon
 * ids, with a catch-all fallback.
 */
using Microsoft.AspNetCore.Components;
using Fusion.MobileHealthFund.Core.Models;

namespace MobileHealthFund.Web.Helpers
{
    public class MenuHelper
    {
        private NavigationManager _navigationManager;

        public MenuHelper(NavigationManager navigationManager)
        {
            this._navigationManager = navigationManager;
        }

        public bool IsHome()
        {
            var uri = new System.Uri(_navigationManager.Uri);
            // Exact match only: "/Home" passes after lower-casing, but "/home/" and "/" do not.
            return uri.AbsolutePath.ToLowerInvariant() == "/home";
        }

        public bool IsSelected(MenuItemType type)
        {
            var uri = new System.Uri(_navigationManager.Uri);
            string location = uri.AbsolutePath.ToLowerInvariant();
            // Stays false for menu item types that have no case below, and for any path that no
            // rule matches.
            bool isSelected = false;

            switch (type)
            {
                case MenuItemType.ViewPolicy:
                    // Pages reached from a menu item count as that item.
                    // "/membership/updatecover/step" selects ViewPolicy through the prefix test,
                    // while the policy page itself must match exactly.
                    isSelected = location == "/membership/policy" || location.StartsWith("/membership/updatecover");
                    break;
                case MenuItemType.ViewMembers:
                    isSelected = location == "/membership/members" || location.StartsWith("/membership/addpeople");
                    break;
                case MenuItemType.Benefits:
                    // Both the list path and the singular detail path select Benefits.
                    isSelected = location == "/benefits" || location == "/benefit";
                    break;
                case MenuItemType.EditContactDetails:
                    // Every contact-detail edit page selects this item. The tests are exact, so a
                    // trailing slash or an extra segment leaves it unselected.
                    isSelected = location == "/membership/contactdetails" || location == "/membership/updatephone" || location == "/membership/updateemailaddress" || location == "/membership/updateaddress";
                    break;
                case MenuItemType.CommunicationsPreferences:
                    isSelected = location == "/membership/commsprefs" || location == "/membership/updatepromosofferscommsprefs" || location == "/membership/updateresearchsurveycommsprefs" || location == "/membership/updateservicecovercommsprefs";
                    break;
                case MenuItemType.RequestCard:
                    // Substring test: any path containing "requestcard", such as
                    // "/membership/requestcard", selects this item.
                    isSelected = location.Contains("requestcard");
                    break;
                case MenuItemType.DigitalCard:
                    isSelected = location == "/digitalcard";
                    break;
                case MenuItemType.Contact:
                    isSelected = location == "/contactusweb";
                    break;
                case MenuItemType.SubmitDocuments:
                    isSelected = location.StartsWith("/submitdocument");
                    break;
                case MenuItemType.ChangePassword:
                    isSelected = location.StartsWith("/changepassword");
                    break;
                case MenuItemType.HelpAndFaqs:
                    isSelected = location == "/help";
                    break;
                case MenuItemType.Feedback:
                    isSelected = location.Contains("feedback");
                    break;
                case MenuItemType.TermsAndConditions:
                    isSelected = location == "/termsandconditionsalt";
                    break;
                case MenuItemType.Claims:
                    isSelected = location == "/claim" || location == "/claims";
                    break;
                case MenuItemType.AddClaim:
                    isSelected = location.StartsWith("/addclaim");
                    break;
                case MenuItemType.Inbox:
                    isSelected = location.StartsWith("/inbox");
                    break;
                case MenuItemType.Payment:
                    // Substring tests mean one path can select several items.
                    // "/contributionaccountpayment" returns true for both Payment and
                    // ContributionAccounts.
                    isSelected = location.Contains("payment");
                    break;
                case MenuItemType.ContributionAccounts:
                    isSelected = location.Contains("contributionaccount");
                    break;
                case MenuItemType.BenefitAccount:
                    isSelected = location == "/membership/benefitaccount" || location == "/membership/updatebenefitaccount";
                    break;
                case MenuItemType.TaxStatements:
                    isSelected = location == "/taxstatements";
                    break;
                case MenuItemType.ChangeCover:
                    isSelected = location == "/membership/cover";
                    break;
                case MenuItemType.RebateDeclaration:
                    // This substring includes the leading slash, so the text must begin a path
                    // segment.
                    isSelected = location.Contains("/rebatedeclaration");
                    break;
            }

            return isSelected;
        }

        public string GetSpecialityIconForCode(string code)
        {
            // Trimming and lower-casing first make " ACU " and "acu" give the same icon. A null
            // code throws here, because ToLowerInvariant is called on it.
            switch (code.ToLowerInvariant().Trim())
            {
                case "acu":
                    return "display_acupuncture_small";
                case "aller":
                    return "display_allergy_small";
                case "amb":
                    return "display_ambulance_small";
                case "anc":
                    return "display_ancillary_small";
                case "aud":
                    return "display_audiology_small";
                case "cdmp":
                    return "display_chronic_disease_small";
                case "chil":
                    return "display_child_birth_education_and_midwifery_small";
                case "chiro":
                    return "display_chiropractor_small";
                case "den":
                    return "display_dental_small";
                case "diet":
                    return "display_dietician_small";
                case "exer":
                    return "display_exercise_physiology_small";
                case "fun":
                    return "display_funeral_small";
                case "gp":
                    return "display_gp_small";
                // Stacked case labels let several codes share one icon id.
                case "hea":
                case "hear":
                    return "display_hearing_aids_small";
                case "aaid":
                case "ha":
                    return "display_health_aids_small";
                case "hmp":
                    return "display_health_management_program_small";
                case "home":
                    return "display_home_nursing_small";
                case "hos":
                    return "display_hospital_small";
                case "laser":
                    return "display_eye_laser_small";
                case "life":
                    return "display_lifestyle_small";
                case "ma":
                    return "display_mammograms_small";
                case "mas":
                    return "display_massage_small";
                case "med":
                    return "display_medical_small";
                case "midw":
                    return "display_midwifery_small";
                case "misc":
                    return "display_miscellaneous_small";
                case "mgmt":
                    return "display_wellness_benefits_small";
                case "myo":
                    return "display_myotherapy_small";
                case "nat":
                    return "display_natural_therapy_small";
                case "natur":
                    return "display_naturopath_small";
                case "natal":
                    return "display_ante_post_natal_physio_small";
                case "occ":
                    return "display_occupational_therapy_small";
                case "opt":
                    return "display_optometrist_small";
                case "ort":
                    return "display_podiatrist_small";
                case "ost":
                    return "display_osteopath_small";
                case "pha":
                case "pharm":
                    return "display_pharmacy_small";
                case "phy":
                    return "display_physiotherapy_small";
                case "pod":
                    return "display_podiatrist_small";
                // Matching is on the whole code, so the slash is part of the literal.
                case "pr/or":
                    return "display_prosthetics_small";
                case "psych":
                case "psyc":
                case "psyg":
                    return "display_psychology_small";
                case "sds":
                    return "display_supported_discharge_small";
                // Shares the dental icon with "den".
                case "spden":
                    return "display_dental_small";
                case "spe":
                case "speec":
                case "sther":
                    return "display_speech_therapy_small";
                case "ther":
                case "th":
                    return "display_occupational_therapy_small";
                case "trav":
                    return "display_travel_small";
                // Any unlisted code, including an empty or all-space one, gets the generic icon.
                default:
                    return "display_other_small";
            }
        }
    }
}
