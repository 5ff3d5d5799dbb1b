/*
 * Turns PascalCase or camelCase text into lowercase words joined by underscores, working one
 * character at a time.
 */
using System.Text;

namespace Fusion.MobileHealthFund.Core.Extensions
{
    public static class StringExtensions
    {
        /// <summary>"MainMenu" gives "main_menu"; a run of capitals such as "FAQ" stays one word.</summary>
        public static string ToSnakeCase(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            var builder = new StringBuilder();
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                // A capital starts a new word after a lowercase letter, or when it ends a run of
                // capitals and a lowercase letter follows, so "FAQPage" gives "faq_page".
                if (char.IsUpper(c) && i > 0 && (char.IsLower(text[i - 1]) || (i + 1 < text.Length && char.IsLower(text[i + 1]) && char.IsUpper(text[i - 1]))))
                {
                    builder.Append('_');
                }
                builder.Append(char.ToLowerInvariant(c));
            }
            return builder.ToString();
        }
    }
}
