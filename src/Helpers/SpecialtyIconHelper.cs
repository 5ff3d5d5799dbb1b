/*
 * Maps a benefit-limit or claimable-item specialty code to the name of a small display icon. The
 * code is trimmed and lowercased, then matched against a fixed table in which several codes share
 * one icon. Anything unmatched, including values of other types or a null code, gets
 * display_other_small.
 */
using Fusion.MobileHealthFund.Core.Models;
using MobileHealthFund.Web.Helpers;
using System;

namespace MobileHealthFund.Web.Helpers
{
    public class SpecialtyIconHelper
    {
        private AssetHelper AssetHelper;

        public SpecialtyIconHelper(AssetHelper assetHelper)
        {
            this.AssetHelper = assetHelper;
        }

        public string GetIcon(object value, object parameter = null)
        {
            // If value is neither type, this is left unchanged and the switch falls to default.
            var specialtyCode = string.Empty;

            if (value is BenefitLimitSpeciality limitSpecialty)
            {
                // Trim and ToLowerInvariant make " ACU " and "Acu" both match "acu"; a null Code
                // stays null through ?. and reaches default.
                specialtyCode = limitSpecialty.Code?.Trim().ToLowerInvariant();
            }
            else
            {
                // Checked second; a ClaimableItem gets the same normalisation.
                if (value is ClaimableItem claimsSpecialty)
                {
                    specialtyCode = claimsSpecialty.Code?.Trim().ToLowerInvariant();
                }
            }
            
            // A switch on a null string matches no case label and takes default, so a missing code
            // never throws here.
            switch (specialtyCode)
            {
                case "acu":
                    return "display_acupuncture_small";

                case "aller":
                    return "display_allergy_small";

                // Stacked labels are aliases: each listed code returns the same icon.
                case "amb":
                case "emamb":
                    return "display_ambulance_small";

                case "anc":
                    return "display_ancillary_small";

                case "aud":
                    return "display_audiology_small";

                case "cdmp":
                    return "display_chronic_disease_small";

                case "chil":
                    return "display_child_birth_small";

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

                case "hlife":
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

                // "nat" and "natur" are distinct codes with different icons; matching is exact,
                // not by prefix.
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

                // "ort" shares the podiatrist icon with "pod" below.
                case "ort":
                    return "display_podiatrist_small";

                case "ost":
                    return "display_osteopath_small";

                // Three spellings lead to the pharmacy icon; adding another alias means adding one
                // more case label here.
                case "pha":
                case "pharm":
                case "phar":
                    return "display_pharmacy_small";

                case "phy":
                case "bmind":
                    return "display_physiotherapy_small";

                case "pod":
                    return "display_podiatrist_small";

                // The slash is part of the code; Trim leaves inner characters as they are, so only
                // "pr/or" with that slash matches.
                case "pr/or":
                    return "display_prosthetics_small";

                case "psych":
                case "psyc":
                case "psyg":
                    return "display_psychology_small";

                case "sds":
                    return "display_supported_discharge_small";

                // "spden" shares the dental icon with "den".
                case "spden":
                    return "display_dental_small";

                case "spe":
                case "sther":
                case "speec":
                    return "display_speech_therapy_small";

                // "ther" and "th" return the same icon as "occ".
                case "ther":
                case "th":
                    return "display_occupational_therapy_small";

                case "trav":
                    return "display_travel_small";

                // Unknown, empty or null codes land here, so every call returns a non-null icon
                // name.
                default:
                    return "display_other_small";
            }
        }
    }
}
