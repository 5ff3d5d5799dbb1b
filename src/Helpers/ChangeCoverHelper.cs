/*
 * Maps a cover type to an icon id and to a display name through two parallel switches over
 * Hospital, Extras and Combined. Any other value falls to a fallback icon id or an empty name.
 */
using Fusion.MobileHealthFund.Core.Models;

namespace MobileHealthFund.Web.Helpers
{
    public class ChangeCoverHelper
    {
        public string GetChangeCoverIconForType(ChangeCoverType type)
        {
            switch (type)
            {
                case ChangeCoverType.Hospital:
                    return "button_icon_change_cover_Combined_hospital_only";

                case ChangeCoverType.Extras:
                    return "button_icon_change_cover_Combined_Extras_only";

                case ChangeCoverType.Combined:
                    return "button_icon_change_cover_Combined";

                default:
                    return "button_icon_unknown";
            }
        }


        public string GetChangeCoverNameForType(ChangeCoverType type)
        {
            switch (type)
            {
                case ChangeCoverType.Hospital:
                    return "Hospital Only";

                case ChangeCoverType.Extras:
                    return "Extras Only";

                case ChangeCoverType.Combined:
                    return "Hospital & Extras";

                // An unrecognised type gets an empty name rather than a label, so a caller showing
                // it renders no text.
                default:
                    return "";
            }
        }
    }
}
