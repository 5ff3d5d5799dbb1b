/*
 * Maps a gender to an icon id: Male and Female get their own icons, and any other value gets the
 * unknown icon.
 */
using Fusion.MobileHealthFund.Core.Models;

namespace MobileHealthFund.Web.Helpers
{
    public class MemberIconHelper
    {
        public string GetMenuIconForType(Gender type)
        {
            switch (type)
            {
                case Gender.Male:
                    return "button_icon_male";
                case Gender.Female:
                    return "button_icon_female";
                default:
                    return "button_icon_unknown";
            }
        }
    }
}
