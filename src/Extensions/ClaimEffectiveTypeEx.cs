/*
 * Finds the SVG icon attached through Icon attributes to a WebClaimEffectiveType member, with
 * overloads that first map a core ClaimEffectiveType onto the web enum by member name. Overloads
 * taking an IconTag match its lower-cased name, and those without a tag match only attributes
 * whose Tag is null.
 */
using System;
using Fusion.MobileHealthFund.Core.Models;
using MobileHealthFund.Web.Business.Attributes;
using MobileHealthFund.Web.Models;

namespace MobileHealthFund.Web.Extensions
{
    public static class ClaimEffectiveTypeEx
    {
        public static string GetIcon(this ClaimEffectiveType claimEffectiveType)
        {
            return GetIcon(claimEffectiveType.GetWebType());
        }

        public static string GetIcon(this ClaimEffectiveType claimEffectiveType, IconTag tag)
        {
            return GetIcon(claimEffectiveType.GetWebType(), tag.ToString().ToLower());
        }

        public static string GetIcon(this ClaimEffectiveType claimEffectiveType, string tag)
        {
            return GetIcon(claimEffectiveType.GetWebType(), tag);
        }

        public static string GetIcon(this WebClaimEffectiveType webClaimEffectiveType)
        {
            return GetIcon(webClaimEffectiveType, (string?)null);
        }

        public static string GetIcon(this WebClaimEffectiveType webClaimEffectiveType, IconTag tag)
        {
            return GetIcon(webClaimEffectiveType, tag.ToString().ToLower());
        }


        /// <summary>
        /// Returns the SvgIcon of the first attribute whose Tag equals tag, compared
        /// case-sensitively, or null when the member has no Icon attributes or none matches.
        /// </summary>
        public static string? GetIcon(this WebClaimEffectiveType webClaimEffectiveType, string? tag)
        {
            var attributes = webClaimEffectiveType.GetAttributesOfType<Icon>();
            if (attributes == null)
            {
                return null;
            }

            foreach (var attribute in attributes)
            {
                if (attribute.Tag == tag)
                {
                    return attribute?.SvgIcon;
                }
            }

            return null;
        }

        public static WebClaimEffectiveType GetWebType(this ClaimEffectiveType claimEffectiveType)
        {
            // Maps by name, ignoring case, and a name with no web counterpart yields
            // WebClaimEffectiveType.Null. A value without a named member prints as a number, which
            // TryParse accepts as that numeric value.
            if (!Enum.TryParse(claimEffectiveType.ToString(), ignoreCase: true, out WebClaimEffectiveType res))
            {
                return WebClaimEffectiveType.Null;
            }

            return res;
        }
    }
}
