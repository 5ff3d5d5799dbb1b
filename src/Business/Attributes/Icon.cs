/*
 * Attribute that attaches an SVG icon name and an optional tag to enum fields; AllowMultiple lets
 * one field carry several icon variants.
 */
using MobileHealthFund.Web.Models;
using System;

namespace MobileHealthFund.Web.Business.Attributes
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class Icon : Attribute
    {
        public string SvgIcon { get; private set; }

        public string Tag { get; private set; }

        public Icon(string svgIcon)
        {
            SvgIcon = svgIcon;
        }

        public Icon(string svgIcon, IconTag tag) : this(svgIcon, tag.ToString())
        {

        }

        public Icon(string svgIcon, string tag) : this(svgIcon)
        {
            // Lowercased, so IconTag.Small is stored as "small"; a null string tag throws here.
            Tag = tag.ToLower();
        }
    }
}
