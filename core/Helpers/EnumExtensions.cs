/*
 * Finds the enum value's field by name through reflection and reads its Description attribute,
 * falling back to the value's name.
 */
using System.ComponentModel;
using System.Reflection;

namespace Fusion.MobileHealthFund.Core.Helpers
{
    public static class EnumExtensions
    {
        /// <summary>The value's [Description] text, else its name.</summary>
        public static string GetDescription(this Enum value) =>
            value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
    }
}
