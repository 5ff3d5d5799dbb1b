/*
 * Maps a selectable item to an icon name. Person values are sorted by id, privacy and an inactive
 * flag, and ClaimType values by code; anything else gets the placeholder.
 */
using Fusion.MobileHealthFund.Core.Models;
using MobileHealthFund.Web.Helpers;

namespace MobileHealthFund.Web.Helpers
{
    public class PersonIconHelper
    {
        private AssetHelper AssetHelper;

        public PersonIconHelper(AssetHelper assetHelper)
        {
            this.AssetHelper = assetHelper;
        }

        /// <summary>
        /// parameter counts as the inactive flag only when it is a boxed bool true; any other
        /// value, including null, selects the active icon.
        /// </summary>
        public string GetIcon(object value, object parameter = null)
        {
            // Kept when value is not a known item type or no branch below matches.
            var icon = "placeholder";
            
            if (value is ISelectableItem selectableItem)
            {
                switch (selectableItem)
                {
                    case Person person:

                        // Each inactive test runs before its active twin, so a true flag picks the
                        // _inactive icon before the plain one can match.
                        if (person.PersonId == 0 && parameter is bool sInactiveBool && sInactiveBool == true)
                        {
                            icon = "ui_member_all_inactive";
                            break;
                        }
                        // PersonId 0 takes the member_all icons regardless of IsPrivate.
                        if (person.PersonId == 0)
                        {
                            icon = "ui_member_all";
                            break;
                        }
                        if (person is { PersonId: > 0, IsPrivate: true } && parameter is bool sLockedInactiveBool && sLockedInactiveBool == true)
                        {
                            icon = "ui_member_locked_inactive";
                            break;
                        }
                        if (person is { PersonId: > 0, IsPrivate: true })
                        {
                            icon = "ui_member_locked";
                            break;
                        }
                        if (person is { PersonId: > 0, IsPrivate: false } && parameter is bool sHeroInactiveBool && sHeroInactiveBool == true)
                        {
                            icon = "ui_member_inactive";
                            break;
                        }
                        if (person is { PersonId: > 0, IsPrivate: false })
                        {
                            icon = "ui_member";
                            break;
                        }
                        // A negative PersonId matches no branch and keeps the placeholder.
                        break;

                    case ClaimType claimType:

                        // Codes compare exactly and case-sensitively, so "anc" or any other
                        // unlisted code keeps the placeholder.
                        if (claimType.Code == "Anc")
                        {
                            icon = "display_ancillary_small";                           
                        }
                        else if (claimType.Code == "Med")
                        {
                            icon = "display_medical_small";                            
                        }
                        else if (claimType.Code == "Hos")
                        {
                            icon = "display_hospital_small";                            
                        }

                        break;
                }
            }
            return icon;
        }
    }
}
