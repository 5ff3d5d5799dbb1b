/*
 * Turns asset paths and icon ids into URLs for pages. Get adds a missing leading slash before
 * asking the manifest for the path. The GetSvgPath and GetSvgId overloads reduce a menu item type
 * to an icon id through extension methods, and that id to a per-icon SVG file URL. GetSvgImg
 * builds an SvgImg model from either a ready SVG path or a bare id.
 */
using MobileHealthFund.Web.Extensions;
using MobileHealthFund.Web.Models;
using Fusion.MobileHealthFund.Core.Models;
using System.Text.RegularExpressions;

namespace MobileHealthFund.Web.Helpers
{
    public class AssetHelper
    {
        private const string SpriteSvgPath = "/images/sprites__mhf.svg";

        private AssetManifest Manifest { get; }
        private MenuHelper MenuHelper { get; }

        public AssetHelper(AssetManifest manifest, MenuHelper menuHelper)
        {
            Manifest = manifest;
            MenuHelper = menuHelper;
        }

        public string Get(string path)
        {
            // Adding the leading slash here means "css/site.css" and "/css/site.css" both reach
            // the same manifest entry.
            var lookupPath = !path.StartsWith("/") ? $"/{path}" : path;
            return Manifest.Get(lookupPath);
        }

        public string GetSvgPath(string id)
        {
            // For id "x" this yields "/images/x.svg#x", with the fragment repeating the id.
            return $"/images/{id}.svg#{id}";
        }

        public string GetSvgPath(WebMenuItemType menuItemType)
        {
            return GetSvgPath(menuItemType.GetIconId());
        }

        public string GetSvgPath(MenuItemType menuItemType)
        {
            return GetSvgPath(menuItemType.GetWebType());
        }


        public string GetSvgId(WebMenuItemType menuItemType)
        {
            return menuItemType.GetIconId();
        }

        public string GetSvgId(MenuItemType menuItemType)
        {
            return GetSvgId(menuItemType.GetWebType());
        }

        public SvgImg GetSvgImg(string? idOrPath, string? alt = null, string? classNames = null, int? width = null, int? height = null)
        {
            // A null input yields null. Input matching the pattern, such as "/images/a.svg#a", is
            // used as is, while a bare id like "a" goes through GetSvgPath. The pattern is
            // unanchored, so ".svg" anywhere after the first character counts.
            return idOrPath is null
                ? null
                : new SvgImg(Regex.IsMatch(idOrPath, @".+\.svg(#.*)*") ? idOrPath : GetSvgPath(idOrPath))
                {
                    Alt = alt,
                    ClassName = classNames,
                    Width = width,
                    Height = height
                };
        }
    }
}
