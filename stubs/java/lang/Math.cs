// Stand-in for java.lang.Math and java.lang.Character (Java's isWhitespace rule, which is not char.IsWhiteSpace).
using System.Globalization;

namespace java.lang
{
    public static class Math
    {
        public static int min(int a, int b)
        {
            return a <= b ? a : b;
        }
    }

    public static class Character
    {
        public static bool isLetter(char ch)
        {
            return char.IsLetter(ch);
        }

        /// <summary>Space, line and paragraph separators except the no-break spaces, plus U+0009–U+000D and U+001C–U+001F.</summary>
        public static bool isWhitespace(char ch)
        {
            if ((ch >= '\t' && ch <= '\r') || (ch >= '\u001C' && ch <= '\u001F'))
            {
                return true;
            }
            if (ch == '\u00A0' || ch == '\u2007' || ch == '\u202F')
            {
                return false;
            }
            UnicodeCategory category = char.GetUnicodeCategory(ch);
            return category == UnicodeCategory.SpaceSeparator
                || category == UnicodeCategory.LineSeparator
                || category == UnicodeCategory.ParagraphSeparator;
        }
    }
}
