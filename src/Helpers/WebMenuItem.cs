/*
 * An attribute for fields that ties each field to a menu item type and a path; the path defaults
 * to empty when not given.
 */
using System;
using Fusion.MobileHealthFund.Core.Models;

namespace MobileHealthFund.Web.Helpers
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public class WebMenuItem : Attribute
    {

        public MenuItemType MenuItemType;
        public string Path;

        public WebMenuItem()
        {

        }

        public WebMenuItem(MenuItemType menuItemType, string path = "")
        {
            MenuItemType = menuItemType;
            Path = path;
        }
    }
}
