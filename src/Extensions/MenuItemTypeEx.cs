/*
 * Converts core menu item values to WebMenuItemType by name and reads data declared as attributes
 * on the web enum members, such as path and icon. Each core-type overload converts first and then
 * calls the web overload, so both share one lookup.
 */
using System;
using Fusion.MobileHealthFund.Core.Extensions;
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Business.Attributes;
using MobileHealthFund.Web.Helpers;

namespace MobileHealthFund.Web.Extensions
{
    public static class MenuItemTypeEx
    {
        public static T GetAttributeOfType<T>(this Enum enumVal) where T : Attribute
        {
            // The value's name selects the declared enum member whose attributes are read, so the
            // value is expected to match a named member.
            var memInfo = enumVal.GetType().GetMember(enumVal.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            // Only the first matching attribute is returned, or null when there is none.
            return (attributes.Length > 0) ? (T)attributes[0] : null;
        }

        public static T[] GetAttributesOfType<T>(this Enum enumVal) where T : Attribute
        {
            var memInfo = enumVal.GetType().GetMember(enumVal.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            // Returns null rather than an empty array when nothing matches.
            return (attributes.Length > 0) ? (T[])attributes : null;
        }

        public static WebMenuItemType GetWebType(this Fusion.MobileHealthFund.Core.Models.MenuItemType menuItemType)
        {
            // The match ignores case, and any core value without a same-named web member becomes
            // WebMenuItemType.Null.
            return Enum.TryParse(menuItemType.ToString(), true, out WebMenuItemType webType)
                ? webType
                : WebMenuItemType.Null;
        }
        
        public static string GetPath(this WebMenuItemType type)
        {
            var attr = type.GetAttributeOfType<WebMenuItem>();
            // The member needs a WebMenuItem attribute, because attr is dereferenced without a
            // null check.
            return attr.Path;
        }
        
        public static string GetIconId(this Fusion.MobileHealthFund.Core.Models.MenuItemType type)
        {
            return GetIconId(GetWebType(type));
        }

        public static string GetIconId(this WebMenuItemType type)
        {
            // Yields null when the member has no Icon attribute.
            return type.GetAttributeOfType<Icon>()?.SvgIcon;
        }

        public static string GetElementId(this Fusion.MobileHealthFund.Core.Models.MenuItemType type, WebMenuScope scope)
        {
            return GetElementId(GetWebType(type), scope);
        }

        public static string GetElementId(this WebMenuItemType type, WebMenuScope scope)
        {
            // If ToSnakeCase turns MainMenu into main_menu and HealthCard into health_card, the
            // result is "main-menu__health-card-button".
            return scope.ToString().ToSnakeCase().Replace("_", "-") + "__" + type.ToString().ToSnakeCase().Replace("_", "-") + "-button";
        }
        
        public static ElementReference GetElementRef(this Fusion.MobileHealthFund.Core.Models.MenuItemType type, WebMenuScope scope)
        {
            return GetElementRef(GetWebType(type), scope);
        }

        public static ElementReference GetElementRef(this WebMenuItemType type, WebMenuScope scope)
        {
            return new ElementReference(GetElementId(type, scope));
        }
    }
}
